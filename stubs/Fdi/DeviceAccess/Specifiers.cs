// Stand-in for the FDI host's interfaces and data types, written from the plug-in's callers
// (not the host's own code): the arguments that name nodes for browse, read, write and subscribe.
using System;
using Fdi.DataTypes;

namespace Fdi.DeviceAccess
{
    /// <summary>
    /// Names one node of the device model by its path (for example "/ParameterSet/PV"; the empty
    /// path is the root).
    /// </summary>
    [Serializable]
    public class NodeSpecifier
    {
        /// <summary>Creates a node specifier.</summary>
        /// <param name="nodePath">Path of the node.</param>
        /// <param name="online">True for the online (device) model; not kept, the stand-in host has one model.</param>
        public NodeSpecifier(string nodePath, bool online)
        {
            NodePath = nodePath;
        }

        /// <summary>Path of the node.</summary>
        public string NodePath { get; private set; }

        /// <summary>The path.</summary>
        public override string ToString()
        {
            return NodePath;
        }
    }

    /// <summary>One node and attribute to read.</summary>
    [Serializable]
    public class ReadSpecifier
    {
        /// <summary>Creates a read specifier.</summary>
        /// <param name="node">The node to read.</param>
        /// <param name="attribute">The attribute to read; not kept, the callers read only the basic value.</param>
        public ReadSpecifier(NodeSpecifier node, AttributeType attribute)
        {
            Node = node;
        }

        /// <summary>The node to read.</summary>
        public NodeSpecifier Node { get; private set; }
    }

    /// <summary>One node and the value to write to it.</summary>
    [Serializable]
    public class WriteSpecifier
    {
        /// <summary>Creates a write specifier.</summary>
        /// <param name="node">The node to write.</param>
        /// <param name="value">The value to write.</param>
        public WriteSpecifier(NodeSpecifier node, DataValue value)
        {
            Node = node;
            Value = value;
        }

        /// <summary>The node to write.</summary>
        public NodeSpecifier Node { get; private set; }

        /// <summary>The value to write.</summary>
        public DataValue Value { get; private set; }
    }

    /// <summary>One node to watch in a subscription, with the handle its notifications carry.</summary>
    [Serializable]
    public class MonitoredItemSpecifier
    {
        /// <summary>Creates a monitored item specifier.</summary>
        /// <param name="node">The node to watch.</param>
        /// <param name="attribute">The attribute to watch; not kept, the callers watch only the basic value.</param>
        /// <param name="clientHandle">Handle chosen by the caller; notifications for this item carry it.</param>
        /// <param name="samplingInterval">Requested sampling interval in milliseconds; not kept, changes are sent when they happen.</param>
        public MonitoredItemSpecifier(NodeSpecifier node, AttributeType attribute, uint clientHandle, uint samplingInterval)
        {
            Node = node;
            ClientHandle = clientHandle;
        }

        /// <summary>The node to watch.</summary>
        public NodeSpecifier Node { get; private set; }

        /// <summary>Handle chosen by the caller; notifications for this item carry it.</summary>
        public uint ClientHandle { get; private set; }
    }
}

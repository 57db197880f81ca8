// Stand-in for the FDI host's interfaces and data types, written from the plug-in's callers
// (not the host's own code): the per-node results of browse, read, write, subscribe and
// unsubscribe, the data change notification and its callback.
using System;
using Fdi.DataTypes;

namespace Fdi.DeviceAccess
{
    /// <summary>
    /// Called by the host with the changed values of the monitored items of a subscription.
    /// </summary>
    /// <param name="subscriptionId">The subscription the items belong to.</param>
    /// <param name="values">One notification per changed item.</param>
    public delegate void DataChangeCallback(SubscriptionId subscriptionId, FdiList<ChangeNotificationData> values);

    /// <summary>One child node found by a browse.</summary>
    [Serializable]
    public class BrowseResult
    {
        /// <summary>Creates a browse result.</summary>
        /// <param name="node">The child node.</param>
        /// <param name="name">The child's name (last segment of its path).</param>
        public BrowseResult(NodeSpecifier node, string name)
        {
            Node = node;
            Name = name;
        }

        /// <summary>The child node.</summary>
        public NodeSpecifier Node { get; private set; }

        /// <summary>The child's name (last segment of its path).</summary>
        public string Name { get; private set; }
    }

    /// <summary>The outcome of reading one node.</summary>
    [Serializable]
    public class ReadResult
    {
        /// <summary>Creates a read result.</summary>
        /// <param name="node">The node that was read.</param>
        /// <param name="value">The value read, or null when the read failed.</param>
        /// <param name="statusCode">Result of the read.</param>
        public ReadResult(NodeSpecifier node, DataValue value, StatusCode statusCode)
        {
            Node = node;
            Value = value;
            StatusCode = statusCode;
        }

        /// <summary>The node that was read.</summary>
        public NodeSpecifier Node { get; private set; }

        /// <summary>The value read, or null when the read failed.</summary>
        public DataValue Value { get; private set; }

        /// <summary>Result of the read.</summary>
        public StatusCode StatusCode { get; private set; }
    }

    /// <summary>The outcome of writing one node.</summary>
    [Serializable]
    public class WriteResult
    {
        /// <summary>Creates a write result.</summary>
        /// <param name="node">The node that was written.</param>
        /// <param name="resultCode">Result of the write.</param>
        public WriteResult(NodeSpecifier node, StatusCode resultCode)
        {
            Node = node;
            ResultCode = resultCode;
        }

        /// <summary>The node that was written.</summary>
        public NodeSpecifier Node { get; private set; }

        /// <summary>Result of the write.</summary>
        public StatusCode ResultCode { get; private set; }
    }

    /// <summary>The outcome of adding one monitored item to a subscription.</summary>
    [Serializable]
    public class SubscribeResult
    {
        /// <summary>Creates a subscribe result.</summary>
        /// <param name="monitoredItemId">Id of the new monitored item, or null when it was not added.</param>
        /// <param name="statusCode">Result of adding the item.</param>
        public SubscribeResult(MonitoredItemId monitoredItemId, StatusCode statusCode)
        {
            MonitoredItemId = monitoredItemId;
            StatusCode = statusCode;
        }

        /// <summary>Id of the new monitored item, or null when it was not added.</summary>
        public MonitoredItemId MonitoredItemId { get; private set; }

        /// <summary>Result of adding the item.</summary>
        public StatusCode StatusCode { get; private set; }
    }

    /// <summary>The outcome of removing one monitored item from a subscription.</summary>
    [Serializable]
    public class UnsubscribeResult
    {
        /// <summary>Creates an unsubscribe result.</summary>
        /// <param name="monitoredItemId">The monitored item.</param>
        /// <param name="statusCode">Result of removing the item.</param>
        public UnsubscribeResult(MonitoredItemId monitoredItemId, StatusCode statusCode)
        {
            MonitoredItemId = monitoredItemId;
            StatusCode = statusCode;
        }

        /// <summary>The monitored item.</summary>
        public MonitoredItemId MonitoredItemId { get; private set; }

        /// <summary>Result of removing the item.</summary>
        public StatusCode StatusCode { get; private set; }
    }

    /// <summary>A new value (or status) of one monitored item.</summary>
    [Serializable]
    public class ChangeNotificationData
    {
        /// <summary>Creates a notification.</summary>
        /// <param name="clientHandle">The client handle given when the item was subscribed.</param>
        /// <param name="value">The new value, or null when the status is bad.</param>
        /// <param name="statusCode">Status of the value.</param>
        public ChangeNotificationData(uint clientHandle, DataValue value, StatusCode statusCode)
        {
            ClientHandle = clientHandle;
            Value = value;
            StatusCode = statusCode;
        }

        /// <summary>The client handle given when the item was subscribed.</summary>
        public uint ClientHandle { get; private set; }

        /// <summary>The new value, or null when the status is bad.</summary>
        public DataValue Value { get; private set; }

        /// <summary>Status of the value.</summary>
        public StatusCode StatusCode { get; private set; }
    }
}

// Stand-in for the FDI host's interfaces and data types, written from the plug-in's callers
// (not the host's own code): result codes and attribute kinds of the device model.
namespace Fdi.DeviceAccess
{
    /// <summary>
    /// Result code of one node operation. The numbers follow the OPC UA status code layout
    /// (0 is good, a set top bit is bad); the callers cast the code to uint and parse numbers
    /// back with Enum.TryParse.
    /// </summary>
    public enum StatusCode : uint
    {
        /// <summary>The operation succeeded.</summary>
        Good = 0x00000000,

        /// <summary>The operation failed, without a more precise reason.</summary>
        Bad = 0x80000000,


        /// <summary>Communication with the device failed.</summary>
        BadCommunicationError = 0x80050000,


        /// <summary>The node path does not name a node.</summary>
        BadNodeIdUnknown = 0x80340000,





        /// <summary>The value does not have the node's type.</summary>
        BadTypeMismatch = 0x80740000,
    }

    /// <summary>
    /// Which attribute of a node is read or monitored.
    /// </summary>
    public enum AttributeType
    {
        /// <summary>The node's basic value.</summary>
        AttributeBasic = 0,
    }
}

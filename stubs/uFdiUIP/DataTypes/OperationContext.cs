// Plain stand-in for the uFdiUIP framework, written from this project's callers (not the vendor's code):
// the mode and priority of a device operation.
namespace uFdiUIP.DataTypes
{
    /// <summary>How a device operation is run.</summary>
    public enum OperationMode
    {
        /// <summary>Read from the device once.</summary>
        Online,

        /// <summary>Read from the device as one of a repeated series.</summary>
        Cyclic,
    }

    /// <summary>Priorities of device operations.</summary>
    public enum Priorities
    {
        /// <summary>The priority of a read.</summary>
        Read,
    }

    /// <summary>The mode and priority of a device operation.</summary>
    public class OperationContext
    {
        /// <summary>How the operation is run.</summary>
        public OperationMode OperationMode { get; set; }

        /// <summary>Priority of the operation.</summary>
        public Priorities Priority { get; set; }
    }
}

// Plain stand-in for the uFdiUIP framework, written from this project's callers (not the vendor's code):
// the interface of the controller a control reads the device through.
using uFdiUIP.Core.Common;
using uFdiUIP.Core.Delegates;
using uFdiUIP.Core.Device;
using uFdiUIP.DataTypes;

namespace uFdiUIP.Core.UI
{
    /// <summary>Reads the device for a control.</summary>
    public interface IWidgetController
    {
        /// <summary>The device model read.</summary>
        IDeviceModel Device { get; }

        /// <summary>Reads device parameters; the callback receives one result per specifier.</summary>
        /// <param name="context">Mode and priority of the read.</param>
        /// <param name="readSpecifiers">The parameters to read.</param>
        /// <param name="callback">Receives the results.</param>
        void ReadAsync(OperationContext context, DpiList<ReadSpecifier> readSpecifiers, ReadAsyncCallback callback);
    }
}

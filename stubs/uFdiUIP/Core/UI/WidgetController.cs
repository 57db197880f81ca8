// Plain stand-in for the uFdiUIP framework, written from this project's callers (not the vendor's code):
// the controller a control reads the device through.
using System.Threading;
using uFdiUIP.Core.Common;
using uFdiUIP.Core.Delegates;
using uFdiUIP.Core.Device;
using uFdiUIP.DataTypes;

namespace uFdiUIP.Core.UI
{
    /// <summary>
    /// Reads the device model for a control. The callback runs in the synchronization context the
    /// read was started in (the UI thread, for a read started from the UI), so it may touch the
    /// control.
    /// </summary>
    public class WidgetController : IWidgetController
    {
        /// <summary>Creates a controller on a device model.</summary>
        /// <param name="device">The device model.</param>
        public WidgetController(IDeviceModel device)
        {
            Device = device;
        }

        /// <summary>The device model read.</summary>
        public IDeviceModel Device { get; private set; }

        /// <summary>Reads device parameters through the device model.</summary>
        public void ReadAsync(OperationContext context, DpiList<ReadSpecifier> readSpecifiers, ReadAsyncCallback callback)
        {
            SynchronizationContext caller = SynchronizationContext.Current;
            Device.ReadAsync(context, readSpecifiers, readResponse =>
            {
                if (caller != null)
                {
                    caller.Post(state => callback(readResponse), null);
                }
                else
                {
                    callback(readResponse);
                }
            });
        }
    }
}

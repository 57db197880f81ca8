// Plain stand-in for the uFdiUIP framework, written from this project's callers (not the vendor's code):
// the view that hosts a package's device UI.
using System;
using System.Windows.Controls;
using uFdiUIP.Core.Device;
using uFdiUIP.Core.Interfaces;
using uFdiUIP.Core.Log;

namespace uFdiUIP.Core
{
    /// <summary>
    /// The view of a package's device UI. The stand-in is a plain, empty user control: it builds
    /// no menus or pages from the package.
    /// </summary>
    public class DeviceUIView : UserControl, IDeviceUIView
    {
        private IDeviceModel _DeviceModel;

        /// <summary>Creates the view of a package on a device model.</summary>
        /// <param name="deviceModel">The device model.</param>
        /// <param name="log">The logger.</param>
        /// <param name="packageName">Name of the package whose UI is shown.</param>
        /// <param name="packageVersion">Version of the package.</param>
        public DeviceUIView(IDeviceModel deviceModel, ILogger log, string packageName, string packageVersion)
        {
            _DeviceModel = deviceModel;
        }

        /// <summary>Raised when the view asks to be closed.</summary>
        public event Action Close;

        /// <summary>Builds the view for a menu group; false when there is no device model.</summary>
        /// <param name="menuGroup">The menu group to show.</param>
        public bool Initialize(string menuGroup)
        {
            return _DeviceModel != null;
        }

        /// <summary>Lets go of the device model.</summary>
        public void Dispose()
        {
            _DeviceModel = null;
        }
    }
}

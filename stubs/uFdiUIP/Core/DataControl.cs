// Plain stand-in for the uFdiUIP framework, written from this project's callers (not the vendor's code):
// the base of a data control shown by a device UI.
using System.Windows.Controls;
using uFdiUIP.Core.Device;
using uFdiUIP.Core.Log;
using uFdiUIP.Core.UI;

namespace uFdiUIP.Core
{
    /// <summary>
    /// A user control (usable as a XAML root) that shows device data. Whoever builds the control
    /// sets <see cref="Definition"/>, <see cref="Device"/>, <see cref="Controller"/> and
    /// <see cref="Logger"/>, then calls <see cref="Initialize"/>.
    /// </summary>
    public class DataControl : UserControl
    {
        /// <summary>The logger of the control (set through <see cref="Logger"/>).</summary>
        protected ILogger _Log;

        /// <summary>The definition the control was built from.</summary>
        public ControlDefinition Definition { get; set; }

        /// <summary>The device model (resources, reads).</summary>
        public IDeviceModel Device { get; set; }

        /// <summary>The controller the control reads the device through.</summary>
        public IWidgetController Controller { get; set; }

        /// <summary>The logger of the control.</summary>
        public ILogger Logger
        {
            get { return _Log; }
            set { _Log = value; }
        }

        /// <summary>Called once the control's definition, device, controller and logger are set.</summary>
        public virtual void Initialize()
        {
        }
    }
}

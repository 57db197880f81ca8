// Plain stand-in for the uFdiUIP framework, written from this project's callers (not the vendor's code):
// the FDI frame's user interface services as the framework takes them.
using Fdi.Frame;
using uFdiUIP.Core.Log;

namespace uFdiUIP.Service
{
    /// <summary>
    /// The FDI frame's user interface services, handed to DeviceFactory.CreateDeviceModel. The
    /// stand-in's device model uses none of them, so the services hold nothing.
    /// </summary>
    public class FdiFrameUiServices
    {
        /// <summary>Creates the services on a frame.</summary>
        /// <param name="frame">The FDI frame.</param>
        /// <param name="log">The logger.</param>
        public FdiFrameUiServices(IFrame frame, ILogger log)
        {
        }
    }
}

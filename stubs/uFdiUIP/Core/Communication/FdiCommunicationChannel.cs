// Plain stand-in for the uFdiUIP framework, written from this project's callers (not the vendor's code):
// the communication channel to the device through the FDI host.
using Fdi.DeviceAccess;
using uFdiUIP.Core.Log;

namespace uFdiUIP.Core.Communication
{
    /// <summary>
    /// The channel to the device through the FDI host's device access, handed to
    /// IDeviceModel.EnableCommunication when the plug-in runs online.
    /// </summary>
    public class FdiCommunicationChannel
    {
        private readonly IDeviceAccess _DeviceAccess;
        private readonly ILogger _Log;

        /// <summary>Creates the channel.</summary>
        /// <param name="deviceAccess">The host's device access.</param>
        /// <param name="log">The logger.</param>
        public FdiCommunicationChannel(IDeviceAccess deviceAccess, ILogger log)
        {
            _DeviceAccess = deviceAccess;
            _Log = log;
        }
    }
}

// Plain stand-in for the uFdiUIP framework, written from this project's callers (not the vendor's code):
// the communication channel to the device through the FDI host.
using Fdi.DeviceAccess;
using uFdiUIP.Core.Log;

namespace uFdiUIP.Core.Communication
{
    /// <summary>
    /// The channel to the device through the FDI host's device access, handed to
    /// IDeviceModel.EnableCommunication when the plug-in runs online. The stand-in's device model
    /// reads through its device model service, so the channel holds nothing.
    /// </summary>
    public class FdiCommunicationChannel
    {
        /// <summary>Creates the channel.</summary>
        /// <param name="deviceAccess">The host's device access.</param>
        /// <param name="log">The logger.</param>
        public FdiCommunicationChannel(IDeviceAccess deviceAccess, ILogger log)
        {
        }
    }
}

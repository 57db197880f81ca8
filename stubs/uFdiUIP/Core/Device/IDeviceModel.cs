// Plain stand-in for the uFdiUIP framework, written from this project's callers (not the vendor's code):
// the device model a device UI and its controls work on.
using System;
using uFdiUIP.Core.Common;
using uFdiUIP.Core.Communication;
using uFdiUIP.Core.Delegates;
using uFdiUIP.DataTypes;

namespace uFdiUIP.Core.Device
{
    /// <summary>The device model: its texts, its communication and reads of its parameters.</summary>
    public interface IDeviceModel : IDisposable
    {
        /// <summary>The texts of the device UI by resource key.</summary>
        ResourceProvider ResourceProvider { get; }

        /// <summary>Prepares the device model; false when it cannot be used.</summary>
        bool Initialize();

        /// <summary>Starts communication with the device over a channel.</summary>
        /// <param name="channel">The channel.</param>
        void EnableCommunication(FdiCommunicationChannel channel);

        /// <summary>Stops communication with the device.</summary>
        void DisableCommunication();

        /// <summary>Reads device parameters; the callback receives one result per specifier.</summary>
        /// <param name="context">Mode and priority of the read.</param>
        /// <param name="readSpecifiers">The parameters to read.</param>
        /// <param name="callback">Receives the results.</param>
        void ReadAsync(OperationContext context, DpiList<ReadSpecifier> readSpecifiers, ReadAsyncCallback callback);
    }
}

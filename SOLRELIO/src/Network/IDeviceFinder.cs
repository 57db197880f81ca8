using System;
using SOLRELIO.Common;

namespace SOLRELIO.Network
{
    /// <summary>
    /// Finds the devices on a connection (created by <see cref="ChannelFactory"/>).
    /// </summary>
    public interface IDeviceFinder
    {
        void Initialize(NamedProperties connectionProperties);
        void Find();
        void Stop();
        bool IsInProgress();
        Int32 GetTimeRemaining();
        string GetCurrentPollDevice();
        DeviceIdentifierList GetDeviceList();
    }
}

// Interface of the SOLRELIO framework, written from its callers and its implementation.

namespace SOLRELIO.Network
{
    /// <summary>
    /// Sets up a connected device (<see cref="DataSourceConnectorBase.DeviceSetup"/>).
    /// </summary>
    public interface IDeviceSetup
    {
    }
}

namespace SOLRELIO.Network
{
    /// <summary>
    /// Sets up a connected device (<see cref="DataSourceConnectorBase.DeviceSetup"/>).
    /// </summary>
    public interface IDeviceSetup
    {
    }
}

namespace SOLRELIO.Connection
{
    /// <summary>Raised while and when a device poll runs.</summary>
    public delegate void DevicePollDelegate(object sender, DevicePollEventArgs args);

    /// <summary>Raised while and when a device connection is made.</summary>
    public delegate void DeviceConnectionDelegate(object sender, DeviceConnectionEventArgs args);
}

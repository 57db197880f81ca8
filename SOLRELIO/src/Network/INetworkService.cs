namespace SOLRELIO.Network
{
    /// <summary>
    /// The network service of a device (<c>ClientFDADevice.ConnectionService</c>).
    /// </summary>
    public interface INetworkService
    {
    }
}

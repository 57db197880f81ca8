using SOLRELIO.Common;
using SOLRELIO.Network;

namespace SOLRELIO.Connection
{
    /// <summary>
    /// Polls and connects devices over the channels (implemented by <c>ConnectionService</c>).
    /// </summary>
    public interface IConnectionService
    {
        StatusCode Poll(string serverUrl, string deviceConnectionString, out IDeviceFinder finder);
        StatusCode ConnectDevice(string serverUrl, string deviceConnectionString, out IDataSourceConnector deviceConnection);
        IDevice SetupDevice(IDataSource dataSource);
    }
}

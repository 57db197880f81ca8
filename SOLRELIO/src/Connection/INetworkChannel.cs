using SOLRELIO.Common;
using SOLRELIO.Network;

namespace SOLRELIO.Connection
{
    /// <summary>
    /// A network that devices are found and connected on (implemented by <c>LocalNetwork</c>).
    /// </summary>
    public interface INetworkChannel
    {
        void Open(string connectionString);
        void Close();
        StatusCode Poll(string connectionString, Core.IDPIApplication dpiApplication, out IDeviceFinder deviceFinder);
        StatusCode Connect(string connectionString, Core.IDPIApplication dpiApplication, out IDataSourceConnector deviceConnector);
    }
}

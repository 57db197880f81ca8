using System;
using SOLRELIO.Common;

namespace SOLRELIO.Network
{
    /// <summary>
    /// Connects a data source to a device (created by <see cref="ChannelFactory"/>).
    /// </summary>
    public interface IDataSourceConnector
    {
        Boolean IsConnected { get; }
        IDataSource DataSource { get; }

        void Initialize(NamedProperties connectionProperties);
        void Connect();
        Int32 GetTimeRemaining();
    }
}

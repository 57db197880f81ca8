/*
 * Declares a communication channel that is started and stopped, taken and released by data
 * sources, and runs queries synchronously. It also keeps a record of traffic that can be read back
 * by position and count, by device address, by port and timestamp, or by a tick range.
 */
using System;
using System.Collections.Generic;
using SOLRELIO.Common;
using SOLRELIO.DataAccess;

namespace SOLRELIO.Network
{
    /// <summary>
    /// A communication channel that queues and runs queries (implemented by <see cref="ChannelBase"/>).
    /// </summary>
    public interface IChannel : IDisposable
    {
        NamedProperties ConnectionProperties { get; }

        void Start();
        void Stop();
        /// <summary>
        /// Cancels by session ID, the same Guid key that IDataSource.CancelRequests and
        /// IDevice.CancelRequests take.
        /// </summary>
        void CancelRequests(Guid sessionID);
        void RequestChannel(IDataSource dataSource);
        void ReleaseChannel(IDataSource dataSource);
        IChannelResponse ExecuteQuerySync(IChannelQuery query);
        List<IOBuffer> GetChannelTrafficData(int position, int count);
        List<IOBuffer> GetChannelTrafficData(int position, int count, int deviceAddress);
        List<IOBuffer> GetChannelTrafficData(String port, long timeStamp);
        List<IOBuffer> GetChannelTrafficData(long startTicks, long endTicks);
    }
}

// Tests of 002's channel base (DataAccess/ChannelBase): its traffic log; and of the request queue of
// its data source (Network/DataSource).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SOLRELIO.Common;
using SOLRELIO.Data;
using SOLRELIO.Network;
using SOLRELIO.DataAccess;
using Xunit;

namespace ZALREVAN.Tests.SOLRELIO
{
    public class ChannelTests
    {
        /// <summary>Test channel that logs a given buffer as its current traffic.</summary>
        private class TrafficChannel : ChannelBase
        {
            public void Record(IOBuffer buffer)
            {
                _CurrTrafficData = buffer;
                EnqueueChannelTrafficData();
            }
        }

        /// <summary>Test data source whose read blocks its worker until released.</summary>
        private class BlockingSource : DataSource
        {
            internal readonly ManualResetEvent Reading = new ManualResetEvent(false), Release = new ManualResetEvent(false);

            public override StatusCode Read(OperationContext context, ItemCollection itemsToRead, out ItemValueResult[] values, out DiagnosticInfo[] diagnosticInfos)
            {
                Reading.Set();
                Release.WaitOne(5000);
                values = new ItemValueResult[0];
                diagnosticInfos = new DiagnosticInfo[0];
                return StatusCode.Good;
            }
        }

        [Fact]
        public void CancelRequestsRemovesAQueuedWrite()
        {
            BlockingSource source = new BlockingSource();
            source.ReadAsync(new OperationContext(), new Item("PV"), response => { });
            Assert.True(source.Reading.WaitOne(5000));
            OperationContext context = new OperationContext { SessionID = Guid.NewGuid() };
            IAsyncResult write = source.WriteAsync(context, new ItemValue("SP", 1f), response => { });

            source.CancelRequests(context.SessionID);
            source.Release.Set();
            source.Stop();

            Assert.True(write.IsCompleted);
        }

        [Fact]
        public void CancelRequestsOfOneSessionKeepsAnotherSessionsRunningRead()
        {
            BlockingSource source = new BlockingSource();
            bool called = false;
            IAsyncResult read = source.ReadAsync(new OperationContext { SessionID = Guid.NewGuid() }, new Item("PV"), response => called = true);
            Assert.True(source.Reading.WaitOne(5000));

            source.CancelRequests(Guid.NewGuid());
            source.Release.Set();
            SpinWait.SpinUntil(() => read.IsCompleted, 5000);
            source.Stop();

            Assert.True(called);
        }

        [Fact]
        public void TrafficLogKeepsTheNewest101Entries()
        {
            TrafficChannel channel = new TrafficChannel();
            List<IOBuffer> buffers = Enumerable.Range(0, 105).Select(i => new IOBuffer { Address = i }).ToList();
            buffers.ForEach(channel.Record);

            List<IOBuffer> log = channel.GetChannelTrafficData(0, 200);

            Assert.Equal(101, log.Count);
            Assert.Same(buffers[4], log[0]);
        }
    }
}

// Tests of 002's channel base (DataAccess/ChannelBase): its traffic log.
using System.Collections.Generic;
using System.Linq;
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

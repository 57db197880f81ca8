// Test helper: the FDIChannelMaster as the program builds it, with only the Windows wait of
// ExecuteQuerySync replaced.
using System.Threading;
using Fdi.DeviceAccess;
using SOLRELIO.FDI;
using SOLRELIO.Network;
using Xunit;

namespace ZALREVAN.Tests.FDI
{
    /// <summary>
    /// The FDIChannelMaster with only ExecuteQuerySync's wait replaced: the original pumps
    /// window messages through user32, which Linux lacks; this one polls the query's result.
    /// </summary>
    internal sealed class PollingChannelMaster : FDIChannelMaster
    {
        public PollingChannelMaster(IDeviceAccess deviceAccess)
            : base(deviceAccess)
        {
        }

        public override IChannelResponse ExecuteQuerySync(IChannelQuery query)
        {
            ExecuteQuery(query);
            Assert.True(SpinWait.SpinUntil(() => query.AsyncResult.IsCompleted, 5000), "The channel worker did not answer.");
            return ((AsyncQueryResult)query.AsyncResult).Response;
        }
    }
}

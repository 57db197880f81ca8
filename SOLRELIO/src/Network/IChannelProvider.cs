using SOLRELIO.Common;
using SOLRELIO.Core;

namespace SOLRELIO.Network
{
    /// <summary>
    /// Creates the channel of a connection type (created by <see cref="ChannelFactory"/>).
    /// </summary>
    public interface IChannelProvider
    {
        IChannel GetOrCreateChannel(OperationContext context, NamedProperties connectionProperties, IDPIApplication dpiApplication, out DiagnosticInfo diagnosticInfo);
    }
}

using System;
using SOLRELIO.Common;

namespace SOLRELIO.Network
{
    /// <summary>
    /// A query queued on a channel (implemented by <see cref="ChannelQuery"/>).
    /// </summary>
    public interface IChannelQuery
    {
        OperationContext Context { get; set; }
        object Data { get; set; }
        IAsyncResult AsyncResult { get; set; }
    }
}

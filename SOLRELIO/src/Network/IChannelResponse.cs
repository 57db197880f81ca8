using System;
using SOLRELIO.Common;

namespace SOLRELIO.Network
{
    /// <summary>
    /// The response of a channel query (implemented by <see cref="ChannelResponse"/>).
    /// </summary>
    public interface IChannelResponse
    {
        byte[] Data { get; set; }
        StatusCode StatusCode { get; set; }
    }
}

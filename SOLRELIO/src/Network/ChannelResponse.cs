using SOLRELIO.Common;
using SOLRELIO.Client;


namespace SOLRELIO.Network
{
    /// <summary>
    /// This class is used by the ChannelResponse class to generate an ResponseMessage class. This class does not translate the DataMessage bytes into any meaning. This is
    /// done by the DeviceService class.
    /// </summary>
    /// <remarks></remarks>
    public class ChannelResponse : IChannelResponse
    {
        /// <summary>
        /// Raw reply bytes from the channel; their meaning is set by the caller and not worked out
        /// here.
        /// </summary>
        private byte[] _Data;
        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        public byte[] Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

        private StatusCode _StatusCode;
        /// <summary>
        /// Gets or sets the status code.
        /// </summary>
        /// <value>The status code.</value>
        public StatusCode StatusCode
        {
            get { return _StatusCode; }
            set { _StatusCode = value; }
        }

        private DiagnosticInfo _DiagnosticInfo;
        /// <summary>
        /// Gets or sets the diagnostic info.
        /// </summary>
        /// <value>The diagnostic info.</value>
        public DiagnosticInfo DiagnosticInfo
        {
            get { return _DiagnosticInfo; }
            set { _DiagnosticInfo = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChannelResponse"/> class.
        /// </summary>
        public ChannelResponse() { }
    }
}

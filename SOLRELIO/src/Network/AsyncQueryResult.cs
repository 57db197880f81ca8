/*
 * Holds the outcome of one asynchronous channel query as plain settable state: the response,
 * whether it has completed, whether it completed synchronously and a retry count. Other code
 * writes and reads these values, and no setter does anything beyond storing its value.
 */
using System;
using System.Threading;

namespace SOLRELIO.Network
{
    public class AsyncQueryResult : IAsyncResult, IDisposable
    {
        #region IAsyncResult Members
        private bool _McompletionStatus = false;
        /// <summary>
        /// Starts as an empty ChannelResponse rather than null, so Response can be read before any
        /// real result is stored.
        /// </summary>
        private IChannelResponse _MResponse = new ChannelResponse();
        /// <summary>
        /// Retry count starts at 1, not 0.
        /// </summary>
        private int _RetryCount = 1;
        private bool _McompletedSynchronously = false;

        public IChannelResponse Response
        {
            get { return _MResponse; }
            set { this._MResponse = value; }
        }
        public bool IsCompleted
        {
            get
            {
                return this._McompletionStatus;
            }
            set
            {
                this._McompletionStatus = value;
            }
        }

        public WaitHandle AsyncWaitHandle
        {
            get { return null; }
        }

        public Object AsyncState
        {
            get { return true; }
        }

        public bool CompletedSynchronously
        {
            get { return this._McompletedSynchronously; }
            set { this._McompletedSynchronously = value; }
        }

        public int RetryCount
        {
            get
            {
                return this._RetryCount;
            }

            set
            {
                this._RetryCount = value;
            }
        }
        #endregion

        public void Dispose()
        {
        }
    }
}

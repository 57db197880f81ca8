/*
 * Holds the state of one channel query: its payload, delay and retry delay, the async result of
 * the pending operation and its operation context. Every property is a plain get and set with no
 * checks, so callers set and read these values directly.
 */
using System;
using SOLRELIO.Common;

namespace SOLRELIO.Network
{
    public class ChannelQuery : IChannelQuery
    {
        private object _Data = null;
        public object Data
        {
            get
            {
                return _Data;                               
            }

            set
            {
                _Data = value;
            }
        }

        /// <summary>
        /// Both delays start at zero and accept any value, including negatives.
        /// </summary>
        private int _Delay = 0;
        public int Delay
        {
            get
            {
                return _Delay;
            }

            set
            {
                _Delay = value;
            }
        }

        private int _RetryDelay = 0;
        public int RetryDelay
        {
            get
            {
                return _RetryDelay;
            }

            set
            {
                _RetryDelay = value;
            }
        }
        
        /// <summary>
        /// Null until a caller assigns the result of a started operation.
        /// </summary>
        private IAsyncResult _AsyncResult = null;
        public IAsyncResult AsyncResult
        {
            get
            {
                return _AsyncResult;
            }

            set
            {
                _AsyncResult = value;
            }
        }

        private OperationContext _Context = null;
        public OperationContext Context
        {
            get
            {
                return _Context;
            }

            set
            {
                _Context = value;
            }
        }

    }
}

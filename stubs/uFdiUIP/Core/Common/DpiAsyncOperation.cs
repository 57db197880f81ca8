// Plain stand-in for the uFdiUIP framework, written from this project's callers (not the vendor's code):
// an asynchronous operation completed by its owner.
using System;
using System.Threading;

namespace uFdiUIP.Core.Common
{
    /// <summary>
    /// An IAsyncResult its owner completes with <see cref="Complete"/>: the wait handle is set,
    /// then the callback runs.
    /// </summary>
    public class DpiAsyncOperation : IAsyncResult
    {
        private readonly AsyncCallback _Callback;
        private readonly ManualResetEvent _Done = new ManualResetEvent(false);
        private volatile bool _IsCompleted;

        /// <summary>Creates an operation not yet completed.</summary>
        /// <param name="callback">Called when the operation completes, or null.</param>
        /// <param name="asyncState">Any object; returned as <see cref="AsyncState"/>.</param>
        public DpiAsyncOperation(AsyncCallback callback, object asyncState)
        {
            _Callback = callback;
            AsyncState = asyncState;
        }

        /// <summary>The state object given at creation.</summary>
        public object AsyncState { get; private set; }

        /// <summary>Set when the operation has completed.</summary>
        public WaitHandle AsyncWaitHandle
        {
            get { return _Done; }
        }

        /// <summary>Always false: the operation completes after it is returned.</summary>
        public bool CompletedSynchronously
        {
            get { return false; }
        }

        /// <summary>Whether the operation has completed.</summary>
        public bool IsCompleted
        {
            get { return _IsCompleted; }
        }

        /// <summary>The outcome the owner stores before completing (read results of the device model service).</summary>
        internal object Result { get; set; }

        /// <summary>Marks the operation completed and runs the callback.</summary>
        public void Complete()
        {
            _IsCompleted = true;
            _Done.Set();
            if (_Callback != null)
            {
                _Callback(this);
            }
        }
    }
}

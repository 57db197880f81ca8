namespace IXVAVAN.ZALREVAN.UIP
{
    using System;
    using System.Diagnostics;
    using System.Threading;

    /// <summary>Basic implementation of the <see cref="IAsyncResult"/> pattern.</summary>
    /// <typeparam name="TResult">The type of result produced by the operation.</typeparam>
    /// <remarks>This type enables easy manual implementation of the <see cref="IAsyncResult"/> pattern.</remarks>
    internal class ManualAsyncResult<TResult>
        : IAsyncResult, IDisposable
    {
        /// <summary>The object used to synchronize access.</summary>
        private readonly object _lockObject;
        /// <summary>Backs <see cref="AsyncCallback"/>.</summary>
        private readonly AsyncCallback _asyncCallback;
        /// <summary>Implements <see cref="IAsyncResult.AsyncState"/>.</summary>
        private readonly object _asyncState;
        /// <summary>Implements <see cref="IAsyncResult.CompletedSynchronously"/>.</summary>
        private readonly bool _completedSynchronously;
        /// <summary>Implements <see cref="IAsyncResult.AsyncWaitHandle"/>.</summary>
        private readonly ManualResetEvent _operationCompletedEvent;
        /// <summary>Whether this async operation has completed.</summary>
        private bool _completed;
        /// <summary>The result of the asynchronous operation.</summary>
        private TResult _result;
        /// <summary>Reason communication failed.</summary>
        private Exception _exception;

        /// <summary>Constructs a new source for asynchronous operation results.</summary>
        /// <param name="asyncCallback">The callback to invoke when this result has completed.</param>
        /// <param name="asyncState">The state object of this result.</param>
        public ManualAsyncResult(AsyncCallback asyncCallback, object asyncState, bool completedSynchronously = false)
        {
            // The lock guards the result, exception and completed flag, which are set on one
            // thread and read on another.
            _lockObject = new object();
            _asyncCallback = asyncCallback;
            _asyncState = asyncState;
            // When completed synchronously the result starts completed and the wait handle starts
            // signalled.
            _completed = _completedSynchronously = completedSynchronously;
            _operationCompletedEvent =
                new ManualResetEvent(completedSynchronously);
        }

        /// <summary>Cleans up resources held by this object.</summary>
        public void Dispose()
        {
            if (null != _operationCompletedEvent)
                _operationCompletedEvent.Dispose();
        }

        /// <summary>
        ///   Reports the completion of the asynchronous operation.
        /// </summary>
        /// <param name="result">The result of the operation.</param>
        public void ReportCompletion(TResult result)
        {
            // Completion may be reported only once, and never after a failure; the asserts check
            // this only in debug builds.
            Debug.Assert(object.Equals(_result, default(TResult)));
            Debug.Assert(null == _exception);
            Debug.Assert(!_completed);

            // The flag and handle are set under the lock so a reader never sees completed without
            // its result.
            lock (_lockObject)
            {
                _result = result;
                _completed = true;
                _operationCompletedEvent.Set();
            }

            // The callback runs outside the lock so it can read Result without blocking on the
            // lock.
            if (null != _asyncCallback)
                _asyncCallback(this);
        }

        /// <summary>Reports that an exception occured while waiting for an operation to complete.</summary>
        /// <param name="exception">Exception that occured.</param>
        public void ReportFailure(Exception exception)
        {
            // A failure needs a non-null exception and may be reported only once, never after
            // completion.
            Debug.Assert(null != exception);
            Debug.Assert(null == _exception);
            Debug.Assert(object.Equals(_result, default(TResult)));
            Debug.Assert(!_completed);

            lock (_lockObject)
            {
                _exception = exception;
                _completed = true;
                _operationCompletedEvent.Set();
            }

            // As with completion, the callback runs after the lock is released.
            if (null != _asyncCallback)
                _asyncCallback(this);
        }

        /// <summary>Gets the result of this asynchronous operation.</summary>
        /// <returns>The result of this operation.</returns>
        /// <exception cref="System.InvalidOperationException">The result is not yet available.</exception>
        public TResult Result
        {
            get
            {
                lock (_lockObject)
                {
                    // Reading before completion throws rather than returning a default value.
                    if (!_completed)
                        throw new InvalidOperationException("Result of asynchronous operation requested before completion");

                    // A reported failure is rethrown to every reader of Result.
                    if (_exception != null)
                        throw _exception;

                    return _result;
                }
            }
        }

        #region IAsyncResult property wrappers

        /// <summary>Gets an optional asynchronous callback, to be called when the operation is complete.</summary>
        /// <returns>A user-provided callback that is called when the operation completes; null if no callback has been provided.</returns>
        public AsyncCallback AsyncCallback
        {
            get { return _asyncCallback; }
        }

        /// <summary>Gets a user-defined object that qualifies or contains information about an asynchronous operation.</summary>
        /// <returns>A user-defined object that qualifies or contains information about an asynchronous operation.</returns>
        public object AsyncState
        {
            get { return _asyncState; }
        }

        /// <summary>Gets a <see cref="WaitHandle"/> that can be used to wait for an operation's completion.</summary>
        /// <exception cref="System.ObjectDisposedException">
        /// This object has been disposed.
        /// </exception>
        /// <returns>A <see cref="WaitHandle"/> that is used to wait for an asynchronous operation to complete.</returns>
        public WaitHandle AsyncWaitHandle
        {
            // The handle is disposed with this object, so it cannot be waited on after Dispose.
            get { return _operationCompletedEvent; }
        }

        /// <summary>
        /// Gets an indication of whether the asynchronous operation completed synchronously.
        /// </summary>
        /// <returns>True if the asynchronous operation completed synchronously; otherwise, false.</returns>
        public bool CompletedSynchronously
        {
            get { return _completedSynchronously; }
        }

        /// <summary>Gets an indication whether the asynchronous operation has completed.</summary>
        /// <returns>True if the operation is complete otherwise, false.</returns>
        public bool IsCompleted
        {
            get { lock (_lockObject) return _completed; }
        }

        #endregion
    }
}

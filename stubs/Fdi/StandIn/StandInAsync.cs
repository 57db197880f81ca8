// Stand-in for the FDI host and device (a plain test and demo host, not the real host program):
// the asynchronous completion shared by the stand-in device access and frame.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Fdi.StandIn
{
    /// <summary>
    /// The IAsyncResult the stand-in host returns from every Begin call. The operation itself runs
    /// inside the Begin call; its result (or error) is delivered afterwards through the
    /// AsyncCallback, on a thread-pool thread. The matching End call waits for completion, returns
    /// the result or rethrows the error.
    /// </summary>
    public sealed class StandInAsyncResult : IAsyncResult
    {
        private readonly ManualResetEvent _done = new ManualResetEvent(false);
        private object _result;
        private Exception _error;
        private volatile bool _isCompleted;

        internal StandInAsyncResult(string operation, AsyncCallback callback, object asyncState)
        {
            Operation = operation;
            Callback = callback;
            AsyncState = asyncState;
        }

        /// <summary>Name of the operation (for example "Read"); End calls check it.</summary>
        public string Operation { get; private set; }

        /// <summary>The state object passed to the Begin call.</summary>
        public object AsyncState { get; private set; }

        /// <summary>Signalled when the operation has completed.</summary>
        public WaitHandle AsyncWaitHandle
        {
            get { return _done; }
        }

        /// <summary>Always false: the operation completes after the Begin call has returned.</summary>
        public bool CompletedSynchronously
        {
            get { return false; }
        }

        /// <summary>Whether the operation has completed.</summary>
        public bool IsCompleted
        {
            get { return _isCompleted; }
        }

        internal AsyncCallback Callback { get; private set; }

        internal void SetOutcome(object result, Exception error)
        {
            _result = result;
            _error = error;
            _isCompleted = true;
            _done.Set();
        }

        /// <summary>
        /// Waits for the operation begun as <paramref name="operation"/> and returns its result or
        /// rethrows its error.
        /// </summary>
        /// <typeparam name="T">Type of the result.</typeparam>
        /// <param name="asyncResult">The result returned by the Begin call.</param>
        /// <param name="operation">Name of the operation the End call belongs to.</param>
        /// <exception cref="ArgumentNullException"><paramref name="asyncResult"/> is null.</exception>
        /// <exception cref="ArgumentException"><paramref name="asyncResult"/> was not returned by the matching Begin call.</exception>
        public static T End<T>(IAsyncResult asyncResult, string operation)
        {
            if (asyncResult == null)
            {
                throw new ArgumentNullException("asyncResult");
            }

            StandInAsyncResult own = asyncResult as StandInAsyncResult;
            if (own == null || own.Operation != operation)
            {
                throw new ArgumentException("The IAsyncResult was not returned by Begin" + operation + ".", "asyncResult");
            }

            own._done.WaitOne();
            if (own._error != null)
            {
                ExceptionDispatchInfo.Capture(own._error).Throw();
            }

            return (T)own._result;
        }
    }

    /// <summary>
    /// Completes the stand-in's operations and delivers its notifications on the thread pool.
    /// Exceptions thrown by the caller's callbacks are not caught: they surface on the thread pool.
    /// </summary>
    internal sealed class StandInScheduler
    {
        private readonly object _sync = new object();
        private readonly Queue<Action> _notifications = new Queue<Action>();
        private bool _draining;

        /// <summary>
        /// Runs <paramref name="work"/> now and delivers its outcome through a new
        /// <see cref="StandInAsyncResult"/> and <paramref name="callback"/>.
        /// </summary>
        public IAsyncResult Start(string operation, Func<object> work, AsyncCallback callback, object asyncState)
        {
            StandInAsyncResult asyncResult = new StandInAsyncResult(operation, callback, asyncState);
            object result = null;
            Exception error = null;
            try
            {
                result = work();
            }
            catch (Exception e)
            {
                error = e;
            }

            ThreadPool.QueueUserWorkItem(_ => Complete(asyncResult, result, error));
            return asyncResult;
        }

        /// <summary>
        /// Queues <paramref name="notification"/>; queued notifications run one after another in
        /// the order posted.
        /// </summary>
        public void Post(Action notification)
        {
            lock (_sync)
            {
                _notifications.Enqueue(notification);
                if (_draining)
                {
                    return;
                }

                _draining = true;
            }

            ThreadPool.QueueUserWorkItem(_ => Drain());
        }

        private void Drain()
        {
            while (true)
            {
                Action next;
                lock (_sync)
                {
                    if (_notifications.Count == 0)
                    {
                        _draining = false;
                        return;
                    }

                    next = _notifications.Dequeue();
                }

                next();
            }
        }

        private static void Complete(StandInAsyncResult asyncResult, object result, Exception error)
        {
            asyncResult.SetOutcome(result, error);
            if (asyncResult.Callback != null)
            {
                asyncResult.Callback(asyncResult);
            }
        }
    }
}

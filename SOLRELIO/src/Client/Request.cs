/*
 * Carries client read and write requests, their responses and a pollable async-result flag object.
 * A Request holds an OperationContext and a DeviceReadWriteAsyncResult; WriteRequest and
 * ReadRequest add the item collection and callback for their direction. Disposing a request first
 * disposes its item collection, which clears it, and then marks the shared async result as
 * completed and cancelled. ReadResponse and WriteResponse only bundle a status code, per-item
 * results and diagnostics, as when the data-change subscription reports only the values that
 * changed.
 */
using System;





using System.Threading;

using SOLRELIO.Common;

using SOLRELIO.Data;

namespace SOLRELIO.Client

{
    /// <summary>
    /// Base for queued device operations; the async result is the link through which code watching
    /// the request learns it has finished or been cancelled.
    /// </summary>
    public class Request : IDisposable

    {

        private OperationContext _Context;

        private DeviceReadWriteAsyncResult _AsyncResult;

        #region accessor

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

        public DeviceReadWriteAsyncResult AsyncResult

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

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Standard dispose pattern: the virtual overload does the work, and the finalizer call is
        /// suppressed because there is nothing left to release after it.
        /// </summary>
        public void Dispose()

        {

            Dispose(true);

            GC.SuppressFinalize(this);

        }

        /// <summary>
        /// With no async result attached there is nothing to flag. Otherwise both flags are set, so
        /// code polling IsCompleted stops waiting and can tell from CancelRequest that no real
        /// result came back.
        /// </summary>
        protected virtual void Dispose(bool disposable)

        {

            if (disposable)

            {

                if (_AsyncResult != null)

                {

                    _AsyncResult.IsCompleted = true;

                    _AsyncResult.CancelRequest = true;

                }

            }

        }

        #endregion

    }

    /// <summary>
    /// Write request: the values to send plus the callback that takes the write outcome.
    /// </summary>
    public class WriteRequest : Request

    {

        private ItemValueCollection _ItemsToWrite;

        private DeviceWriteCallback _Callback;

        public ItemValueCollection ItemsToWrite

        {

            get

            {

                return _ItemsToWrite;

            }

            set

            {

                _ItemsToWrite = value;

            }

        }

        public DeviceWriteCallback Callback

        {

            get

            {

                return _Callback;

            }

            set

            {

                _Callback = value;

            }

        }

        /// <summary>
        /// The items are disposed and the field nulled before base.Dispose flags the async result;
        /// on a second call the null check skips the collection and only the flags are set again.
        /// </summary>
        protected override void Dispose(bool disposable)

        {

            if (disposable)

            {

                if (_ItemsToWrite != null)

                {

                    _ItemsToWrite.Dispose();

                    _ItemsToWrite = null;

                }

            }

            base.Dispose(disposable);

        }

    }

    /// <summary>
    /// Read request: the item names to read plus the callback that takes the read outcome.
    /// </summary>
    public class ReadRequest : Request

    {

        private ItemCollection _ItemsToRead;

        private DeviceReadCallback _Callback;

        public ItemCollection ItemsToRead

        {

            get

            {

                return _ItemsToRead;

            }

            set

            {

                _ItemsToRead = value;

            }

        }

        public DeviceReadCallback Callback

        {

            get

            {

                return _Callback;

            }

            set

            {

                _Callback = value;

            }

        }

        /// <summary>
        /// Same order as WriteRequest: clear and drop the read items first, then let the base flag
        /// the async result as completed and cancelled.
        /// </summary>
        protected override void Dispose(bool disposable)

        {

            if (disposable)

            {

                if (_ItemsToRead != null)

                {

                    _ItemsToRead.Dispose();

                    _ItemsToRead = null;

                }

            }

            base.Dispose(disposable);

        }

    }

    /// <summary>
    /// Result of a read: overall status, one value result per item and the diagnostics from the
    /// device.
    /// </summary>
    public class ReadResponse

    {

        private StatusCode _StatusCode;

        private ItemValueResultCollection _ValueResultCollection;

        private DiagnosticInfoCollection _DiagnosticInfoColleciton;

        #region Accessors

        public StatusCode Status

        {

            get

            {

                return _StatusCode;

            }

            set

            {

                _StatusCode = value;

            }

        }

        public ItemValueResultCollection ResultCollection

        {

            get

            {

                return _ValueResultCollection;

            }

            set

            {

                _ValueResultCollection= value;

            }

        }

        public DiagnosticInfoCollection DiagnosticInfoColleciton

        {

            get

            {

                return _DiagnosticInfoColleciton;

            }

            set

            {

                _DiagnosticInfoColleciton = value;

            }

        }

        #endregion

        /// <summary>
        /// Stores the three arguments as given; none of them is checked for null.
        /// </summary>
        public ReadResponse(StatusCode statusCode, ItemValueResultCollection valueResultCollection, DiagnosticInfoCollection diagnosticInfoColleciton)

        {

            _StatusCode = statusCode;

            _ValueResultCollection = valueResultCollection;

            _DiagnosticInfoColleciton = diagnosticInfoColleciton;

        }

    }

    /// <summary>
    /// Result of a write: overall status, per-item results without values, and diagnostics. The
    /// fields have no access modifier, so they are private.
    /// </summary>
    public class WriteResponse

    {

        StatusCode _StatusCode;

        ItemResultCollection _ResultCollection;

        DiagnosticInfoCollection _DiagnosticInfoColleciton;

        #region Accessors

        public StatusCode Status

        {

            get

            {

                return _StatusCode;

            }

            set

            {

                _StatusCode = value;

            }

        }

        public ItemResultCollection ResultCollection

        {

            get

            {

                return _ResultCollection;

            }

            set

            {

                _ResultCollection = value;

            }

        }

        public DiagnosticInfoCollection DiagnosticInfoColleciton

        {

            get

            {

                return _DiagnosticInfoColleciton;

            }

            set

            {

                _DiagnosticInfoColleciton = value;

            }

        }

        #endregion

        public WriteResponse(StatusCode statusCode, ItemResultCollection results, DiagnosticInfoCollection diagnosticInfoColleciton)

        {

            _StatusCode = statusCode;

            _ResultCollection = results;

            _DiagnosticInfoColleciton = diagnosticInfoColleciton;

        }

    }

    /// <summary>
    /// Minimal IAsyncResult whose completion flags are set from outside rather than by the object
    /// itself.
    /// </summary>
    public class DeviceReadWriteAsyncResult : IAsyncResult, IDisposable

    {

        #region private members

        private bool completedSynchronously = false;

        private bool completionStatus = false;

        #endregion

        /// <summary>
        /// A new result is neither cancelled nor completed until Request.Dispose or other code sets
        /// the flags.
        /// </summary>
        public DeviceReadWriteAsyncResult()

        {

            CancelRequest = false;

        }

        #region public properties

        public bool CancelRequest { get; set; }

        #endregion

        #region IAsyncResult Members

        /// <summary>
        /// Always returns a boxed true, whatever state the operation is in.
        /// </summary>
        public object AsyncState

        {

            get { return true; }

        }

        /// <summary>
        /// No wait handle exists, so callers cannot block on one and must poll IsCompleted instead.
        /// </summary>
        public System.Threading.WaitHandle AsyncWaitHandle

        {

            get { return null; }

        }

        public bool CompletedSynchronously

        {

            get

            {

                return completedSynchronously;

            }

            set

            {

                completedSynchronously = value;

            }

        }

        /// <summary>
        /// Settable so that Request.Dispose can mark the operation as finished.
        /// </summary>
        public bool IsCompleted

        {

            get

            {

                return completionStatus;

            }

            set

            {

                completionStatus = value;

            }

        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Holds no resources, so disposing does nothing.
        /// </summary>
        public void Dispose()

        {

        }

        #endregion

    }

}

/*
 * Queues channel queries by priority, counts the data sources that share the channel and keeps a
 * short log of request/response traffic. ExecuteQuery checks the byte buffer, runs the
 * PreProcessRequest and IsValidRequest hooks, attaches an AsyncQueryResult and queues the query.
 * Start launches a background thread on the virtual Run, which is empty in this class, so draining
 * the queue through GetNextRequest and CurrentRequest is up to an override. The queue, the current
 * request and the traffic log each have their own lock. Stop, CancelRequests and Dispose mark
 * pending results completed with BadChannelUnknown and null data.
 */
using System;
using System.Linq;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;
using C5;
using SOLRELIO.Client;
using SOLRELIO.Common;
using SOLRELIO.Core;
using SOLRELIO.Network;
using SOLRELIO.Util;

namespace SOLRELIO.DataAccess
{
    public class ChannelBase:DPIBase, IChannel
    {
        /// <summary>
        /// Gets or sets the currentRequest field. ThreadSafe
        /// </summary>
        protected IChannelQuery CurrentRequest
        {
            get
            {
                // The lock lets the worker thread and callers such as Stop read and replace the
                // reference without a torn or stale view.
                lock (_CurrentRequestLock)
                {
                    return _CurrentRequest;
                }
            }
            set
            {
                lock (_CurrentRequestLock)
                {
                    _CurrentRequest = value;
                }
            }
        } 
        /// <summary>
        /// List holds list of all IDataSources(ie. Device)
        /// </summary>
        protected List<IDataSource> _Devices = null;
        /// <summary>
        /// Count holds Device Reference Count. (total number of IDataSource)- Initial Value 0
        /// </summary>
        protected int _ReferenceCount = 0;
       
        //Holds Thread
        protected Thread _MasterThread = null;

        /// <summary>
        /// Holds a PriorityQueue for holding Queries
        /// </summary>
        private IPriorityQueue<Prio<IChannelQuery>> _RequestQueue = null;
        /// <summary>
        /// Private Lock object for Request Queue to maintain thread safty.
        /// </summary>
        private object _RequestQueueLock = null;

        /// <summary>
        /// Start clears this flag before creating the worker thread and Stop sets it; it is the
        /// signal a Run override can poll.
        /// </summary>
        protected bool _StopMaster = false;

        #region CurrentRequest
        /// <summary>
        /// Private Lock object for Current Reqest to maintain thread safty.
        /// </summary>
        private object _CurrentRequestLock = null;
        /// <summary>
        /// BackField for CurrentRequest property
        /// </summary>
        private IChannelQuery _CurrentRequest = null;
        #endregion

        #region TrafficCollection
        /// <summary>
        /// Capped by EnqueueChannelTrafficData, so it holds at most 101 entries.
        /// </summary>
        internal IOBufferCollection _TrafficCollection = null;

        protected object _TrafficeQueueLock = null;

        /// <summary>
        /// The record that EnqueueChannelTrafficData appends; nothing in this class assigns it.
        /// </summary>
        protected IOBuffer _CurrTrafficData = null;
        #endregion

        protected String _Name = String.Empty;
        protected NamedProperties _ConnectionProperties = null;

        public ChannelBase()
        {
            _Devices = new List<IDataSource>();
            // The C5 IntervalHeap supports DeleteMin for GetNextRequest and Delete by handle for
            // CancelRequests and Stop.
            _RequestQueue = new IntervalHeap<Prio<IChannelQuery>>();
            _RequestQueueLock = new object();
            _TrafficCollection = new IOBufferCollection();
            _TrafficeQueueLock = new object();
            // Every lock object is created here, and the other constructor chains through this
            // one, so the locks exist before Initialize runs.
            _CurrentRequestLock = new object();
        }

        public ChannelBase(NamedProperties connectionProperties)
            :this()
        {
            this._ConnectionProperties = connectionProperties;
            Guard.ArgumentNotNull(connectionProperties, "connectionProperties");
            Guard.CollectionNotNullOrEmpty(connectionProperties, "connectionProperties");
            // Initialize is virtual and called from the constructor, so an override runs before
            // the derived class's constructor body.
            this.Initialize(_ConnectionProperties);
        }

        #region Methods

        protected void AddRequest(IChannelQuery query)
        {
            // Once Dispose has released the queue, the query is not queued.
            if (_RequestQueue == null)
                return;
            C5.IPriorityQueueHandle<Prio<IChannelQuery>> handle = null;
            // GetNextRequest removes with DeleteMin, so the entry ranked lowest by Prio's
            // comparison of Context.Priority comes out first.
            Prio<IChannelQuery> tuple = new Prio<IChannelQuery>(query, query.Context.Priority);

            lock (_RequestQueueLock)
            {
                // The handle is kept on the tuple so CancelRequests and Stop can later delete this
                // exact entry from the heap.
                if (_RequestQueue.Add(ref handle, tuple))
                {
                    tuple.Handle = handle;
                }
            }
        }

        protected IChannelQuery GetNextRequest()
        {
            IChannelQuery query = null;
            lock (_RequestQueueLock)
            {
                // Returns null on an empty queue; callers must check for it.
                if (_RequestQueue.Count <= 0)
                {
                    return query;
                }
                Prio<IChannelQuery> tuple = _RequestQueue.DeleteMin();
                if (tuple != null)
                {
                    query = tuple.data;
                }
            }
            return query;
        }

        protected override void Dispose(bool disposing)
        {
            // While any data source still holds the channel, nothing is released, including the
            // base class's resources.
            if (_ReferenceCount > 0)
            {
                return;
            }
            if (disposing)
            {
                this.DisposeRequestQueue();
            }
            base.Dispose(disposing);
        }

        private void DisposeRequestQueue()
        {
            AsyncQueryResult asyncResult;
            // The in-flight request is completed first so a caller waiting on it sees
            // BadChannelUnknown instead of waiting for a reply.
            if (CurrentRequest != null)
            {
                asyncResult = CurrentRequest.AsyncResult as AsyncQueryResult;
                if (asyncResult != null)
                {
                    asyncResult.IsCompleted = true;
                    asyncResult.Response.StatusCode = StatusCode.BadChannelUnknown;
                    asyncResult.Response.Data = null;
                    CurrentRequest = null;
                }
            }
            // GetNextRequest takes this same lock again; Monitor locks are reentrant for the
            // owning thread, so this does not deadlock.
            lock (_RequestQueueLock)
            {
                if (_RequestQueue != null)
                {
                    while (_RequestQueue.Count > 0)
                    {
                        IChannelQuery query = GetNextRequest();
                        if (query != null)
                        {
                            asyncResult = query.AsyncResult as AsyncQueryResult;
                            asyncResult.IsCompleted = true;
                            asyncResult.Response.StatusCode = StatusCode.BadChannelUnknown;
                            asyncResult.Response.Data = null;
                        }
                    }
                    // After this, AddRequest and CancelRequests return at once because they test
                    // for a null queue.
                    _RequestQueue = null;
                }
            }
        }

        protected virtual void Startup()
        {
            // Each call creates a new thread. It is a background thread, so it does not keep the
            // process alive, and its name is a fresh GUID.
            _MasterThread = new Thread(new ThreadStart(this.Run));
            _MasterThread.IsBackground = true;
            _MasterThread.Name = System.Guid.NewGuid().ToString();
            _MasterThread.Start();
        }

        protected virtual void Run()
        {
        }

        protected virtual void SetIOBufferRequest()
        {
        }

        protected virtual void SetIOBufferResponse(bool isValid=true)
        {
        }

        /// <summary>
        /// Logs every request and it response
        /// </summary>
        protected void EnqueueChannelTrafficData()
        {
            lock (_TrafficeQueueLock)
            {
                // Drops the oldest entry when more than 100 are held: at 101 one is removed and
                // the new one added, back to 101.
                if (_TrafficCollection != null && _TrafficCollection.Count > 100)
                    _TrafficCollection.RemoveAt(0); // remove the first item.
                
                _TrafficCollection.Add(_CurrTrafficData);
            }
        }
        #endregion

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public NamedProperties ConnectionProperties
        {
            get { return _ConnectionProperties; }
        }

        public virtual void Initialize(NamedProperties connectionProperties)
        {
            _ConnectionProperties = connectionProperties;
        }

        public virtual StatusCode Connect(out DiagnosticInfo diagnosticInfo)
        {
            diagnosticInfo = null;
            return StatusCode.Good;
        }

        public virtual IAsyncResult ExecuteQuery(IChannelQuery query)
        {
            Guard.ArgumentNotNull(query, "query");
            Guard.ArgumentNotNull(query.Data, "query.Data");

            // Data must be a byte array; the checks reject a null or empty buffer before any hook
            // runs.
            byte[] inputData = query.Data as byte[];
            if (inputData.Length == 0)
            {
                throw new ArgumentException("Output data buffer is empty", "query.Data");
            }
            // Runs before validation, so any change it makes to the query is what IsValidRequest
            // checks.
            PreProcessRequest(query);
            if (!IsValidRequest(query))
            {
                Log.Error("Invalid modbus request. ");
                throw new ArgumentException("Checksum failed", "query.Data");
            }

            // The result is attached before queuing so it is already present when the worker
            // dequeues the query.
            AsyncQueryResult _AsyncQueryResult = new AsyncQueryResult();
            query.AsyncResult = _AsyncQueryResult;

            AddRequest(query);

            return _AsyncQueryResult;
        }

        protected virtual void PreProcessRequest(IChannelQuery query)
        {
        }

        protected virtual bool IsValidRequest(IChannelQuery query)
        {
            return true;
        }

        /// <summary>
        /// Executes the query and waits for its response
        /// </summary>
        /// <param name="query"></param>
        public virtual IChannelResponse ExecuteQuerySync(IChannelQuery query)
        {
            if (query == null)
            {
                Debug.Assert(false, "query is null");
                return new ChannelResponse() { StatusCode = StatusCode.BadChannelUnknown};
            }

            AsyncQueryResult _AsyncQueryResult = ExecuteQuery(query) as AsyncQueryResult;

            var timer = new HiPerfTimer();
            // Polls every 10 ms until the result completes or the timer expires; on expiry the
            // still-incomplete Response is returned after logging.
            timer.Start(20000);
            while (!_AsyncQueryResult.IsCompleted && !timer.IsExpired)
            {
                Thread.Sleep(10);
            }
            if (timer.IsExpired)
                Log.Error("Time expired while waiting");
            return _AsyncQueryResult.Response; 
        }

        public virtual void Shutdown()
        {
        }

        public virtual void RequestChannel(IDataSource dataSource)
        {
            // Duplicates are not checked; each call adds one reference that a matching
            // ReleaseChannel must undo.
            _Devices.Add(dataSource);
            _ReferenceCount++;
        }

        public virtual void ReleaseChannel(IDataSource dataSource)
        {
            _Devices.Remove(dataSource);
            _ReferenceCount--;

            // When the last reference goes, the channel is removed from ObjectRegistry under its
            // Name and shut down; Dispose is no longer held back.
            if (_ReferenceCount <= 0)
            {
                
                ObjectRegistry.RemoveComponentInstance(_Name,typeof(IChannel));
                this.Shutdown();
            }
        }

        public List<IOBuffer> GetChannelTrafficData(int position, int count)
        {
            List<IOBuffer> ioBuffers = null;
            lock(_TrafficeQueueLock)
            {
                // Returns null, not an empty list, when the log is empty. Example: 30 entries,
                // position 5, count 10 gives entries 5 through 14.
                if (_TrafficCollection.Count > 0)
                {
                    ioBuffers = _TrafficCollection.Skip(position).ToList();
                    ioBuffers = ioBuffers.Take(count).ToList(); ;
                }
            }
            return ioBuffers;
        }

        public List<IOBuffer> GetChannelTrafficData(int position, int count, int deviceAddress)
        {
            List<IOBuffer> ioBuffers = null;
            lock(_TrafficeQueueLock)
            {
                if (_TrafficCollection.Count > 0)
                {
                    // Filtering comes before paging, so position counts only this device's
                    // entries.
                    ioBuffers = (from TD in _TrafficCollection where TD.Address == deviceAddress
                               select TD).ToList<IOBuffer>();

                    ioBuffers = ioBuffers.Skip(position).ToList();
                    ioBuffers = ioBuffers.Take(count).ToList(); ;
                }
            }
            return ioBuffers;
        }

        public List<IOBuffer> GetChannelTrafficData(String port, long timeStamp)
        {
            List<IOBuffer> tests = null;

            lock (_TrafficeQueueLock)
            {
                if (_TrafficCollection.Count > 0)
                {
                    // Keeps entries whose request or response timestamp is at or before the given
                    // ticks.
                    tests = (from TC in _TrafficCollection
                             where TC.RequestData.TimeStamp.Ticks <= timeStamp || TC.ResponseData.TimeStamp.Ticks <= timeStamp
                             select TC).ToList<IOBuffer>();
                }
            }

            return tests;
        }
        
        public List<IOBuffer> GetChannelTrafficData(long startTicks, long endTicks)
        {
            List<IOBuffer> tests = null;
            lock (_TrafficeQueueLock)
            {
                if (_TrafficCollection.Count > 0)
                {
                    // Keeps entries whose request or response timestamp lies in the inclusive tick
                    // range.
                    tests = (from TC in _TrafficCollection
                             where (TC.RequestData.TimeStamp.Ticks >= startTicks && TC.RequestData.TimeStamp.Ticks <= endTicks) ||
                                   (TC.ResponseData.TimeStamp.Ticks >= startTicks && TC.ResponseData.TimeStamp.Ticks <= endTicks)
                             select TC).ToList<IOBuffer>();
                }
            }
            return tests;
        }
        ///<summary>
        ///Cancel all the request based on the sessionId passed
        ///</summary>
        public void CancelRequests(Guid sessionID)
        {
            if (_RequestQueue == null)
                return;
            lock (this._RequestQueueLock)
            {
                // ToList copies the matches, so deleting from the heap inside the loop does not
                // change the sequence being enumerated.
                List<Prio<IChannelQuery>> lists=_RequestQueue.Where(R => R.data.Context.SessionID == sessionID).ToList();
                if (lists != null)
                {
                    foreach (Prio<IChannelQuery> tuple in lists)
                    {
                        if (tuple == null || tuple.data == null)
                            continue;
                        IChannelQuery ChannelQuery = tuple.data;
                        if (ChannelQuery == null) continue;
                        AsyncQueryResult asyncResult = ChannelQuery.AsyncResult as AsyncQueryResult;
                        if (asyncResult != null)
                        {
                            asyncResult.IsCompleted = true;
                            asyncResult.Response.StatusCode = StatusCode.BadChannelUnknown;
                            asyncResult.Response.Data = null;
                        }
                        // Removes the entry through the handle stored by AddRequest.
                        _RequestQueue.Delete(tuple.Handle);
                    }
                }
            }
        }
        ///<summary>
        /// Start the channel
        /// </summary>
        public void Start()
        {
            _StopMaster = false;
            Startup();
        }

        public void Stop()
        {
            this._StopMaster = true;

            lock (this._RequestQueueLock)
            {
                // A snapshot is iterated so each entry can be deleted from the heap while looping.
                foreach (Prio<IChannelQuery> Tuple in _RequestQueue.ToList())
                {
                    if (Tuple == null) { continue; }
                    _RequestQueue.Delete(Tuple.Handle);
                    if (Tuple.data != null)
                    {
                        AsyncQueryResult asyncResult = Tuple.data.AsyncResult as AsyncQueryResult;
                        if (asyncResult != null)
                        {
                            asyncResult.IsCompleted = true;
                            asyncResult.Response.StatusCode = StatusCode.BadChannelUnknown;
                            asyncResult.Response.Data = null;
                        }
                    }
                }
            }
            // The in-flight request is completed but, unlike in DisposeRequestQueue,
            // CurrentRequest keeps its reference.
            if (CurrentRequest != null)
            {
                AsyncQueryResult asyncResult = CurrentRequest.AsyncResult as AsyncQueryResult;
                if (asyncResult != null)
                {
                    asyncResult.IsCompleted = true;
                    asyncResult.Response.StatusCode = StatusCode.BadChannelUnknown;
                    asyncResult.Response.Data = null;
                }
            }
        }
    }
}

/*
 * Queues device read and write requests by priority and runs them one at a time on a dedicated
 * worker thread, reporting results through caller callbacks and IAsyncResult handles. ReadAsync
 * and WriteAsync wrap the items in a request that carries a fresh DeviceReadWriteAsyncResult, and
 * add it to a C5 interval heap under _RequestQueueLock. AsyncReadWrite polls the heap, takes the
 * lowest entry and hands it to ExecuteRequest, which calls the virtual Read or Write overloads
 * that derived sources override. Cancellation sets CancelRequest on the async result, and the
 * worker and ExecuteRequest check that flag before running a request or invoking its callback. The
 * class also holds the connection, definition and configuration objects, which
 * LoadFDAConfiguration fills from the device registry and Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Linq;
using C5;
using SOLRELIO.Client;
using SOLRELIO.Common;
using SOLRELIO.Data;
using SOLRELIO.Configuration;
using SOLRELIO.Core;
using Request = SOLRELIO.Client.Request;
using SOLRELIO.DataAccess;
using SOLRELIO.Network;

using SOLRELIO.UI;


namespace SOLRELIO.Network
{   
    /// <summary>
    /// Base class for all source of data (e.g., device data, diagnostic information etc.)
    /// All types (network, file, in-program constructs) will be based on this source.
    /// This class should handel data persistence as well as real-time variable data retrieval.
    /// </summary>
    public partial class DataSource : IDataSource
    {
        #region Data Members
        /// <summary>
        /// Holds an FDAStatusCodes integer rather than a StatusCode; it starts as Good (0) and
        /// changes only through SetCommunicationStatus or derived classes.
        /// </summary>
        protected int _CommunicationStatus = (int)FDAStatusCodes.Good;

        private NamedProperties sr;
        public NamedProperties ConnectionProperties { get => sr; set => sr = value; }
        private DeviceDefinition ss;
        /// <summary>
        /// Definition and DeviceDefinition have separate backing fields; Initialize,
        /// LoadFDAConfiguration and Dispose use only DeviceDefinition, so setting one leaves the
        /// other unchanged.
        /// </summary>
        public DeviceDefinition Definition { get => ss; set => ss = value; }
        private DeviceDefinition st;
        public DeviceDefinition DeviceDefinition { get => st; set => st = value; }
        private DataSourceDefinition su;
        public DataSourceDefinition DataSourceDefinition { get => su; set => su = value; }
        private IConfiguration sv;
        public IConfiguration DeviceConfiguration { get => sv; protected set => sv = value; }
        /// <summary>
        /// Forwards to Identity, so Identity must be assigned before DeviceID is read or set, or a
        /// NullReferenceException follows.
        /// </summary>
        public string DeviceID { get => Identity.DeviceID; set => Identity.DeviceID = value; }
        private DeviceIdentity sw;
        public DeviceIdentity Identity { get => sw; set => sw = value; }
        /// <summary>
        /// The same object as DeviceConfiguration, seen through an as-cast; it is null when the
        /// configuration is missing or is of another type.
        /// </summary>
        protected FDADeviceConfiguration FDAConfiguration { get { return DeviceConfiguration as FDADeviceConfiguration; } }
        private IDPIApplication sx;
        public IDPIApplication DPIApplication { get => sx; set => sx = value; }
        /// <summary>
        /// Read-only view of _Channel; the constructors leave it null, and each use in this class
        /// checks it for null before calling the channel.
        /// </summary>
        public IChannel Channel { get { return _Channel; } }
        protected bool _Isstopped = false;
        protected object _CurrentRequestLock = null;
        protected Request _CurrentRequest = null;
        /// <summary>
        /// The lock guards only the reference to the request being executed, not the request
        /// object; the worker thread writes it while Stop, CancelRequests and Dispose read it from
        /// other threads.
        /// </summary>
        private Request CurrentRequest
        {
            get
            {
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
        protected IChannel _Channel = null;
        protected object _RequestQueueLock = null;
        protected IPriorityQueue<Prio<Request>> _RequestQueue = null;
        /// <summary>
        /// The heap is ordered by the Prio wrapper, which is built from each request's
        /// Context.Priority. The property lock covers only reading or swapping the reference, so
        /// callers that inspect and then modify the heap take _RequestQueueLock themselves. C#
        /// locks are reentrant, so reading this property inside that lock does not deadlock.
        /// </summary>
        private IPriorityQueue<Prio<Request>> RequestQueue
        {
            get
            {
                lock (_RequestQueueLock)
                {
                    return _RequestQueue;
                }
            }
            set
            {
                lock (_RequestQueueLock)
                {
                    _RequestQueue = value;
                }

            }
        }
        #endregion

        #region Properties
        public int ReadDelay { get => sy; set => sy = value; }
        private int sy;
        public int WriteDelay { get => sz; set => sz = value; }
        private int sz;
        /// <summary>
        /// The constructor sets RetryDelay to 20; ReadDelay and WriteDelay stay at zero unless
        /// assigned.
        /// </summary>
        public int RetryDelay { get => ta; set => ta = value; }
        private int ta;
        /// <summary>
        /// Dispose clears and drops this list; the base task methods below return defaults without
        /// consulting it.
        /// </summary>
        protected List<DPITask> _Tasks = null;
        public List<DPITask> Tasks { get { return _Tasks; } set { _Tasks = value; } }
        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// Construttor
        /// </summary>
        public DataSource()
        {
            // The queue and both locks must exist before Start, because Start launches the worker
            // thread, which immediately reads RequestQueue under _RequestQueueLock.
            _RequestQueue = new IntervalHeap<Prio<Request>>();
            _RequestQueueLock = new Object();
            _CurrentRequestLock = new Object();
            // Because Start runs here, every DataSource has a live worker thread from construction
            // on; _Channel is still null, so no channel is started.
            Start();
            RetryDelay = 20;
            _Tasks = new List<DPITask>();
        }
        /// <summary>
        /// Chains to the default constructor, so the worker thread is already running before
        /// DPIApplication is assigned.
        /// </summary>
        public DataSource(IDPIApplication application)
            : this()
        {
            DPIApplication = application;
        }
        /// <summary>
        /// Chains through the application constructor, so the thread starts first, then
        /// DPIApplication is set, then ConnectionProperties.
        /// </summary>
        public DataSource(NamedProperties connectionProperties, IDPIApplication dpiApplication) : this(dpiApplication)
        {
            ConnectionProperties = connectionProperties;
        }
        #endregion

        #region Asynchronous methods
        /// <summary>
        /// Executes read request
        /// </summary>
        /// <param name="readRequest">Takes ReadRequest as input</param>
        protected void ExecuteRequest(ReadRequest readRequest)
        {
            // Runs on the worker thread. It calls the virtual collection Read, delivers a
            // ReadResponse to the callback unless the request was canceled, and marks the request
            // completed in every case.
            ItemValueResultCollection resultItems = null;
            DiagnosticInfoCollection diagnosticInfo = null;
            StatusCode readStatus = StatusCode.Good;
            try
            {
                // Out arguments write through to these locals, so anything Read assigned before
                // throwing is still visible in the catch block.
                readStatus = this.Read(readRequest.Context, readRequest.ItemsToRead, out resultItems, out diagnosticInfo);
            }
            catch (Exception exp)
            {
                // Debug.Assert fires only in Debug builds; in Release builds the exception is only
                // logged and turned into a Bad status.
                Debug.Assert(false, exp.Message);
                Log.Error("Exception occurred while calling Read", exp);
                readStatus = StatusCode.Bad;

                if (resultItems == null)
                    resultItems = new ItemValueResultCollection();
                if (diagnosticInfo == null)
                    diagnosticInfo = new DiagnosticInfoCollection();

                // Pads the results so every requested item has an entry: an item without one gets
                // an ItemValueResult with FDAStatusCodes.Bad (5100) and a blank DiagnosticInfo.
                // For items A, B and C where only A came back, B and C are added as Bad and A
                // keeps its value.
                foreach(var readItem in readRequest.ItemsToRead)
                {
                    if (!resultItems.Contains(readItem.Name))
                    {
                        resultItems.Add(new ItemValueResult(readItem.Name, (int)FDAStatusCodes.Bad));
                        diagnosticInfo.Add(new DiagnosticInfo());
                    }
                }
            }

            // A canceled request still ran its Read, but the caller gets no callback; only
            // IsCompleted tells it that the work ended.
            if (!readRequest.AsyncResult.CancelRequest)
            {
                try
                {
                    ReadResponse rr = new ReadResponse(readStatus, resultItems, diagnosticInfo);
                    // Exceptions thrown by the caller's callback are logged and swallowed, so they
                    // cannot end the worker loop or skip the IsCompleted update below.
                    readRequest.Callback(rr);
                }
                catch (System.Exception exp)
                {
                    Debug.Assert(false, exp.Message);
                    Log.Error("Exception in readRequest.Callback", exp);
                }
            }

            readRequest.AsyncResult.IsCompleted = true;
        }

        /// <summary>
        /// Executes write request
        /// </summary>
        /// <param name="writeRequest">Takes WriteRequest as input</param>
        protected void ExecuteRequest(WriteRequest writeRequest)
        {
            // Same flow as the read executor, but items missing from the result are padded with
            // ItemResult entries that wrap a new Item of that name and carry FDAStatusCodes.Bad.
            ItemResultCollection resultItems = null;
            DiagnosticInfoCollection diagnosticInfo = null;
            StatusCode writeStatus = StatusCode.Good;
            try
            {
                writeStatus = this.Write(writeRequest.Context, writeRequest.ItemsToWrite, out resultItems, out diagnosticInfo);
            }
            catch (Exception exp)
            {
                Debug.Assert(false, exp.Message);
                Log.Error("Exception occurred while calling Write", exp);
                writeStatus = StatusCode.Bad;

                if (resultItems == null)
                    resultItems = new ItemResultCollection();
                if (diagnosticInfo == null)
                    diagnosticInfo = new DiagnosticInfoCollection();

                foreach (var item in writeRequest.ItemsToWrite)
                {
                    if (!resultItems.Contains(item.Name))
                    {
                        resultItems.Add(new ItemResult(new Item(item.Name), (int)FDAStatusCodes.Bad));
                        diagnosticInfo.Add(new DiagnosticInfo());
                    }
                }
            }

            if (!writeRequest.AsyncResult.CancelRequest)
            {
                try
                {
                    WriteResponse rr = new WriteResponse(writeStatus, resultItems, diagnosticInfo);
                    writeRequest.Callback(rr);
                }
                catch (System.Exception exp)
                {
                    Debug.Assert(false, exp.Message);
                    Log.Error("Exception in writeRequest.Callback", exp);
                }
            }
            writeRequest.AsyncResult.IsCompleted = true;
        }

        /// <summary>
        /// Adapts the array-based Write to collections. It allocates one result slot and one
        /// diagnostic slot per item, lets the override fill or replace the arrays, then copies
        /// every slot, including null ones, unlike Read, which drops nulls. itemsToWrite must not
        /// be null, since its Count sizes the arrays.
        /// </summary>
        public virtual StatusCode Write(OperationContext context, ItemValueCollection itemsToWrite, out ItemResultCollection resultCollection, out DiagnosticInfoCollection diagnosticInfoCollection)
        {
            StatusCode sCode = StatusCode.Good;
            diagnosticInfoCollection = new DiagnosticInfoCollection();
            resultCollection = new ItemResultCollection();

            ItemResult[] results = new ItemResult[itemsToWrite.Count];
            DiagnosticInfo[] diag = new DiagnosticInfo[itemsToWrite.Count];
            sCode = this.Write(context, itemsToWrite, ref results, ref diag);
            foreach (ItemResult res in results)
                resultCollection.Add(res);
            foreach (DiagnosticInfo diaginfo in diag)
                diagnosticInfoCollection.Add(diaginfo);
            return sCode;
        }
        #endregion

        #region Methods (protected)

        protected void LoadFDAConfiguration()
        {
            
            // Does nothing without an Identity. Otherwise it looks up a missing DeviceDefinition
            // in the DeviceRegistry resolved from DPIApplication.Container, replaces
            // DeviceConfiguration with a new FDADeviceConfiguration, and loads it only when a
            // definition was found.
            if (Identity != null)
            {
                if (DeviceDefinition == null)
                {
                    //fetch from device registry
                    DeviceRegistry deviceRegistry = DPIApplication.Container.Resolve<DeviceRegistry>();
                    DeviceDefinition = deviceRegistry.Configuration.GetDeviceDefinition(Identity);
                }
                // The new configuration is created even when no definition is found, so in that
                // case FDAConfiguration is non-null but nothing has been loaded into it.
                DeviceConfiguration = new FDADeviceConfiguration();
                if (DeviceDefinition != null)
                {
                    // Without an application the definition's path is used as it is; with one, the
                    // package first resolves it to an absolute path.
                    String path = DeviceDefinition.ClientDeviceDefinition.ConfigurationPath;
                    if (DPIApplication != null)
                    {
                        path = DPIApplication.Package.GetFileAbsoultePath(DeviceDefinition.ClientDeviceDefinition.ConfigurationPath);
                    }

                    DeviceConfiguration.Load(path);
                }
            }
        }
        #endregion

        #region Methods (virtual public)
        public virtual int GetCommunicationStatus()
        {
            return _CommunicationStatus;
        }
        public virtual void SetCommunicationStatus(int status)
        {
            _CommunicationStatus = status;
        }

        public virtual void Initialize(DeviceDefinition definition)
        {
            DeviceDefinition = definition;
        }

        public virtual void SetConnectionParameters(NamedProperties properties)
        {
            ConnectionProperties = properties;
        }
        /// <summary>
        /// Clears the stop flag and launches a new worker thread on each call. Since the
        /// constructor already calls Start, calling it again while running adds a second thread
        /// that drains the same queue. Threads created this way are foreground threads, so the
        /// process stays alive until _Isstopped ends the loop.
        /// </summary>
        public void Start()
        {
            _Isstopped = false;
            #region thread creation
            new Thread(AsyncReadWrite)
            {
                Name = "ReadWriteThread:" + Guid.NewGuid().ToString()
            }.Start();
            #endregion
            if(null != _Channel)
            {
                _Channel.Start();
            }
        }

        /// <summary>
        /// Tells the worker to exit after its current pass, flags the running request and every
        /// queued one as canceled and completed, then stops the channel.
        /// </summary>
        public void Stop()
        {
            _Isstopped = true;

            // Flagging the running request suppresses its callback only if ExecuteRequest has not
            // yet reached the cancel check; the device call itself is not interrupted.
            // CurrentRequest may also be the last finished request, which the worker leaves in
            // place.
            if (CurrentRequest != null)
            {
                var reqHandle = CurrentRequest.AsyncResult;
                if (reqHandle != null)
                {
                    reqHandle.IsCompleted = true;
                    reqHandle.CancelRequest = true;
                }
            }

            // Drained entries are flagged but never executed, so their callbacks never run.
            while (RequestQueue.Count > 0)
            {
                var request = RequestQueue.DeleteMin();
                if (null == request)
                {
                    continue;
                }
                if (null != request.data)
                {
                    var reqHandle = request.data.AsyncResult;
                    if (reqHandle != null)
                    {
                        reqHandle.IsCompleted = true;
                        reqHandle.CancelRequest = true;
                    }
                }
            }

            if (null != _Channel)
            {
                _Channel.Stop();
            }
        }

        /// <summary>
        /// Each pass of the worker loop takes at most one request, lowest Prio first, runs it, then
        /// sleeps 5 ms. The sleep sits in the finally block, so it also follows a continue or an
        /// exception, and an idle queue is polled about every 5 ms.
        /// </summary>
        void AsyncReadWrite()
        {
            while (!_Isstopped)
            {
                try
                {
                    {
                        // Count is checked before the lock is taken, so an empty queue costs no
                        // locking; the removal itself happens under _RequestQueueLock.
                        if (RequestQueue != null && RequestQueue.Count > 0)
                        {

                            Prio<Request> request;
                            lock (_RequestQueueLock)
                            {
                                request = RequestQueue.DeleteMin();
                            }
                            if (null == request)
                                continue;

                            CurrentRequest = request.data;
                            if (CurrentRequest == null)
                            {
                                Debug.Assert(false);
                                continue;
                            }

                            if (CurrentRequest.AsyncResult == null)
                            {
                                Debug.Assert(false);
                                continue;
                            }

                            // A request canceled while it was queued is completed without
                            // executing and without a callback.
                            if (CurrentRequest.AsyncResult.CancelRequest)
                            {
                                Log.Debug("Request canceled by caller");
                                CurrentRequest.AsyncResult.IsCompleted = true;
                                continue;
                            }

                            // Dispatch is by runtime type; a request that is neither a ReadRequest
                            // nor a WriteRequest is dequeued and only marked completed below.
                            if (CurrentRequest is ReadRequest)
                            {
                                ExecuteRequest(CurrentRequest as ReadRequest);
                            }
                            else if (CurrentRequest is WriteRequest)
                            {
                                ExecuteRequest(CurrentRequest as WriteRequest);
                            }

                            // CurrentRequest is not cleared after completion; it keeps the
                            // finished request until the next dequeue or Dispose.
                            if (CurrentRequest != null && CurrentRequest.AsyncResult != null)
                            {
                                CurrentRequest.AsyncResult.IsCompleted = true;
                            }
                        }
                    }
                }
                catch (System.Exception exp)
                {
                    Debug.Assert(false, exp.Message);
                    Log.Error("Error while while processing read/write data from server", exp);
                    // Marks the failed request completed so that callers polling IsCompleted see
                    // it end.
                    if (CurrentRequest != null)
                    {
                        CurrentRequest.AsyncResult.IsCompleted = true;
                    }
                }
                finally
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
        }
        /// <summary>
        /// Releases this source from its channel and stops the worker loop; unlike Stop, it leaves
        /// the queued and running requests unflagged.
        /// </summary>
        public virtual void Disconnect()
        {
            if (null != _Channel)
                _Channel.ReleaseChannel(this);
            _Isstopped = true;
        }

        /// <summary>
        /// Collection form of Read: it calls the array overload, which derived sources override,
        /// and copies only the non-null entries, so the result can hold fewer items than were
        /// requested. It expects both arrays to be non-null, because a foreach over a null array
        /// throws NullReferenceException.
        /// </summary>
        public virtual StatusCode Read(OperationContext context, ItemCollection itemsToRead, out ItemValueResultCollection values, out DiagnosticInfoCollection diagnosticInfoCollection)
        {
            StatusCode sCode = StatusCode.Bad;
            ItemValueResult[] result = null;
            DiagnosticInfo[] tempDiagnosticInfo = null;

            sCode = Read(context, itemsToRead, out result, out tempDiagnosticInfo);
            values = new ItemValueResultCollection();
            foreach (ItemValueResult res in result)
            {
                if (null != res)
                    values.Add(res);
            }

            diagnosticInfoCollection = new DiagnosticInfoCollection();
            foreach (DiagnosticInfo info in tempDiagnosticInfo)
            {
                if (null != info)
                    diagnosticInfoCollection.Add(info);
            }
            return sCode;
        }

        /// <summary>
        /// Queues a read and returns at once. Null or empty input completes the handle
        /// synchronously with no callback; otherwise the request joins the heap at the context's
        /// priority, and the returned handle lets the caller poll IsCompleted or pass it to
        /// CancelRequest.
        /// </summary>
        public virtual IAsyncResult ReadAsync(OperationContext context, ItemCollection itemsToRead, DeviceReadCallback deviceReadcallback)
        {
            DeviceReadWriteAsyncResult deviceReadWriteAsyncResult = new DeviceReadWriteAsyncResult();
            ReadRequest readReq = new ReadRequest();
            readReq.Context = context;
            readReq.ItemsToRead = itemsToRead;
            readReq.Callback = deviceReadcallback;
            readReq.AsyncResult = deviceReadWriteAsyncResult;

            if (itemsToRead == null)
            {
                Debug.Assert(false);
                deviceReadWriteAsyncResult.IsCompleted = true;
                deviceReadWriteAsyncResult.CompletedSynchronously = true;
                return deviceReadWriteAsyncResult;
            }

            if (itemsToRead.Count() == 0)
            {
                Debug.Assert(false);
                deviceReadWriteAsyncResult.IsCompleted = true;
                deviceReadWriteAsyncResult.CompletedSynchronously = true;
                return deviceReadWriteAsyncResult;
            }

            IPriorityQueueHandle<Prio<Request>> handle = null;           
            // context must not be null, since its Priority sets the request's place in the heap.
            var data = new Prio<Request>(readReq, readReq.Context.Priority);

            lock (_RequestQueueLock)
            {
                // The handle is recorded only when Add succeeds; if Add returns false, the request
                // is not queued and its IsCompleted stays false.
                if (RequestQueue.Add(ref handle, data))
                {
                    data.Handle = handle;
                }
            }

            return deviceReadWriteAsyncResult;
        }
        /// <summary>
        /// The base version reports Bad with null arrays; derived sources override it to perform
        /// the actual read.
        /// </summary>
        public virtual StatusCode Read(OperationContext context, ItemCollection itemsToRead, out ItemValueResult[] values, out DiagnosticInfo[] diagnosticInfos)
        {
            values = null;
            diagnosticInfos = null;
            return StatusCode.Bad;
        }
        /// <summary>
        /// Writes the items, filling the result and diagnostic arrays slot by slot. The base
        /// implementation reports Bad and leaves the arrays as they are; derived sources override
        /// it to talk to the device.
        /// </summary>
        public virtual StatusCode Write(OperationContext context, ItemValueCollection itemsToWrite, ref ItemResult[] results, ref DiagnosticInfo[] diagnosticInfos)
        {
            return StatusCode.Bad;
        }
        /// <summary>
        /// Single-item read built on the collection form; resultValue is the first collected
        /// result, or null when none came back, for example when the override returned only null
        /// slots.
        /// </summary>
        public virtual StatusCode Read(OperationContext context, Item itemToRead, out ItemValueResult resultValue, out DiagnosticInfo diagnosticInfo)
        {
            StatusCode sCode = StatusCode.Bad;
            resultValue = null;
            diagnosticInfo = null;
            ItemValueResultCollection resultCollection = null;
            DiagnosticInfoCollection diagnosticInfoCollection = null;
            ItemCollection itemCollection = new ItemCollection();
            itemCollection.Add(itemToRead);

            sCode = Read(context, itemCollection, out resultCollection, out diagnosticInfoCollection);

            if (resultCollection != null && resultCollection.Count >= 1) resultValue = resultCollection.FirstOrDefault();
            if (diagnosticInfoCollection != null && diagnosticInfoCollection.Count >= 1) diagnosticInfo = diagnosticInfoCollection.FirstOrDefault();
            return sCode;
        }

        public virtual IAsyncResult ReadAsync(OperationContext context, Item itemToRead, DeviceReadCallback deviceReadcallback)
        {
            ItemCollection itemsToRead = new ItemCollection();
            itemsToRead.Add(itemToRead);
            return ReadAsync(context, itemsToRead, deviceReadcallback);
        }
        /// <summary>
        /// Passes one-slot arrays by ref, so an override may fill or replace them; with the base
        /// override the slots stay null, giving Bad with a null result and null diagnostic.
        /// </summary>
        public virtual StatusCode Write(OperationContext context, ItemValue itemToWrite, out ItemResult result, out DiagnosticInfo diagnosticInfo)
        {
            StatusCode sCode = StatusCode.Bad;
            ItemResult[] results = new ItemResult[1];
            DiagnosticInfo[] diagnosticInfos = new DiagnosticInfo[1];
            result = null;
            diagnosticInfo = null;
            ItemValueCollection itemCollection = new ItemValueCollection();
            itemCollection.Add(itemToWrite);

            sCode = Write(context, itemCollection, ref results, ref diagnosticInfos);
            if (results != null && results.Count() >= 1) result = results.FirstOrDefault();
            if (diagnosticInfos != null && diagnosticInfos.Count() >= 1) diagnosticInfo = diagnosticInfos.FirstOrDefault();
            return sCode;
        }
        /// <summary>
        /// Works like ReadAsync for writes: null or empty input completes synchronously without a
        /// callback, and context must be non-null because its Priority orders the heap.
        /// </summary>
        public IAsyncResult WriteAsync(OperationContext context, ItemValueCollection itemsToWrite, DeviceWriteCallback deviceReadcallback)
        {
            DeviceReadWriteAsyncResult deviceReadWriteAsyncResult = new DeviceReadWriteAsyncResult();
            WriteRequest writeReq = new WriteRequest();
            writeReq.Context = context;
            writeReq.ItemsToWrite = itemsToWrite;
            writeReq.Callback = deviceReadcallback;
            writeReq.AsyncResult = deviceReadWriteAsyncResult;

            if (itemsToWrite == null)
            {
                Debug.Assert(false);
                deviceReadWriteAsyncResult.IsCompleted = true;
                deviceReadWriteAsyncResult.CompletedSynchronously = true;
                return deviceReadWriteAsyncResult;
            }

            if (itemsToWrite.Count == 0)
            {
                Debug.Assert(false);
                deviceReadWriteAsyncResult.IsCompleted = true;
                deviceReadWriteAsyncResult.CompletedSynchronously = true;
                return deviceReadWriteAsyncResult;
            }

            // As for reads, the queue handle is stored so CancelRequests can later delete this
            // exact entry.
            IPriorityQueueHandle<Prio<Request>> handle = null;
            var data = new Prio<Request>(writeReq, writeReq.Context.Priority);
            lock (_RequestQueueLock)
            {
                if (RequestQueue.Add(ref handle, data))
                {
                    data.Handle = handle;
                }
            }

            return deviceReadWriteAsyncResult;
        }
        public IAsyncResult WriteAsync(OperationContext context, ItemValue itemToWrite, DeviceWriteCallback deviceReadcallback)
        {
            ItemValueCollection itemsToWrite = new ItemValueCollection();
            itemsToWrite.Add(itemToWrite);
            return WriteAsync(context, itemsToWrite, deviceReadcallback);
        }
        #endregion

        #region Methods (Requests and Tasks)
        /// <summary>
        /// Only sets the cancel flag. A queued request stays in the heap until the worker dequeues
        /// it and completes it without running it; a running request finishes its device call but
        /// skips its callback. Handles of other IAsyncResult types are ignored.
        /// </summary>
        public void CancelRequest(IAsyncResult result)
        {
            DeviceReadWriteAsyncResult asyncResult = result as DeviceReadWriteAsyncResult;
            if (asyncResult != null)
            {
                asyncResult.CancelRequest = true;
            }
        }
        /// <summary>
        /// Cancels all work for one session. Queued matches are flagged and deleted from the heap
        /// through the handle stored when they were queued, the running request is flagged, and the
        /// channel is asked to cancel its own pending work for that session.
        /// </summary>
        public virtual void CancelRequests(Guid sessionID)
        {
            if (RequestQueue == null)
                return;
            lock (_RequestQueueLock)
            {
                // Every queued entry must have non-null data and a non-null Context, since the
                // query reads R.data.Context.SessionID for each entry.
                var q = from Prio<Request> R in RequestQueue
                        where R.data.Context.SessionID == sessionID
                        select R;

                //we should not dequeue items in the foreach loop since it will change collection 
                // So first copy it to an generic collection and do the deletion of selected item then
                List<Prio<Request>> selectedRequests = q.ToList();

                if (selectedRequests != null)
                {
                    foreach (Prio<Request> req in selectedRequests)
                    {
                        if (req == null)
                            continue;
                        // Deleted entries are marked completed here because the worker will never
                        // dequeue them.
                        req.data.AsyncResult.CancelRequest = true;
                        req.data.AsyncResult.IsCompleted = true;
                        RequestQueue.Delete(req.Handle);
                    }
                }
            }

            if (null != CurrentRequest && CurrentRequest.Context.SessionID == sessionID)
            {
                // The running request is flagged when it belongs to this session, so its callback
                // is suppressed too.
                CurrentRequest.AsyncResult.CancelRequest = true;
            }

            if (Channel != null)
            {
                Channel.CancelRequests(sessionID);
            }
        }
        /// <summary>
        /// Returns channel traffic selected by position and count, or null when no channel is
        /// attached.
        /// </summary>
        public virtual List<IOBuffer> GetChannelTrafficData(int position, int count)
        {
            return null == _Channel ? null : _Channel.GetChannelTrafficData(position, count);
        }

        /// <summary>
        /// Returns channel traffic within a tick range, or null when no channel is attached.
        /// </summary>
        public List<IOBuffer> GetChannelTrafficData(long startTicks, long endTicks)
        {
            return null == _Channel ? null : _Channel.GetChannelTrafficData(startTicks, endTicks);
        }

        /// <summary>
        /// The base source has no tasks: ExecuteTask, GetData and GetTask return null,
        /// GetTaskStatus returns NotExist, and CloseTask reports success; derived sources override
        /// these.
        /// </summary>
        public virtual DiagnosticInfo ExecuteTask(string taskName)
        {
            return null;
        }

        public virtual object GetData(string taskID)
        {
            return null;
        }

        public virtual DPITaskStatus GetTaskStatus(string taskID)
        {
            return DPITaskStatus.NotExist;
        }

        //retrun the task of respective task id without close
        public virtual DPITask GetTask(string taskID)
        {
            return null;
        }

        public virtual bool CloseTask(string taskID)
        {
            return true;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Standard dispose pattern: Dispose(true) does the managed cleanup, then finalization is
        /// suppressed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The stop flag is set first so the worker loop exits, then the queued requests
                // are disposed; unlike Stop, this does not mark them completed or canceled and
                // does not stop the channel.
                _Isstopped = true;
                DisposeRequestQueue();                
                // FDAConfiguration is DeviceConfiguration seen through a cast, so when the
                // configuration is an FDADeviceConfiguration, this block and the next both call
                // Dispose on the same object.
                if(null != FDAConfiguration)
                {
                    FDAConfiguration.Dispose();
                }
                if (null != DeviceConfiguration)
                {
                    DeviceConfiguration.Dispose();
                    DeviceConfiguration = null;
                }

                if (null != _Tasks)
                {
                    _Tasks.Clear();
                    _Tasks = null;
                }
                if (null != DeviceDefinition)
                {
                    DeviceDefinition.Dispose();
                    DeviceDefinition = null;
                }
                if(null != DataSourceDefinition)
                {
                    DataSourceDefinition.Dispose();
                    DataSourceDefinition = null;
                }
                // The channel is disposed directly rather than released through ReleaseChannel as
                // Disconnect does.
                if (null != _Channel)
                {
                    _Channel.Dispose();
                    _Channel = null;
                }
                if(null != ConnectionProperties)
                {
                    ConnectionProperties.Dispose();
                    ConnectionProperties = null;
                }

            }
        }

        /// <summary>
        /// Disposes the running request and every queued one, then drops the queue. Afterward
        /// RequestQueue is null: AsyncReadWrite and CancelRequests check for that, while ReadAsync,
        /// WriteAsync and Stop expect a queue to exist.
        /// </summary>
        private void DisposeRequestQueue()
        {
            if (CurrentRequest != null)
            {
                CurrentRequest.Dispose();
                CurrentRequest = null;
            }
            if (RequestQueue != null)
            {
                while(RequestQueue.Count > 0)
                {
                    var req = RequestQueue.DeleteMin();
                    if (req != null && req.data != null)
                    {
                        req.data.Dispose();
                        req = null;
                    }
                        
                }
                RequestQueue = null;
            }
        }
        #endregion
    }
    
}

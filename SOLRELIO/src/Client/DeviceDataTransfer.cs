/*
 * Copies item values from one device connection to another on a background thread, one item at a
 * time. Start launches Run, which reads each named item from the source, builds an upload list
 * from the good results, writes it to the destination and raises a status event with progress and
 * time estimates. Errors go to DataTransferError and the log, and the loop moves on to the next
 * item. Stop sets a flag that Run checks after each item, and the completion event is raised when
 * the loop ends either way.
 */
using System;
using System.Threading;

using SOLRELIO.Common;
using SOLRELIO.Data;
using System.IO;
using SOLRELIO.Util;
using SOLRELIO.Localization;

namespace SOLRELIO.Client
{
    public class DeviceDataTransfer : IDeviceDataTransfer
    {
        private IDeviceDataDownload _source;
        private IDeviceDataUpload _destination;
        private IResourceProvider _ResourceProvider;
        public IResourceProvider ResourceProvider
        {
            get
            {
                return _ResourceProvider;
            }
            set
            {
                _ResourceProvider = value;
            }
        }
        /// <summary>
        /// Must be set through SetCollection before Start and kept unchanged while Run enumerates
        /// it.
        /// </summary>
        private ItemValueCollection _itemCollection;

        public DeviceDataTransfer(IDeviceDataDownload source, IDeviceDataUpload destination)
        {
            _source = source;
            _destination = destination;
        }

        #region Fields and Propeties
        private Thread _thread = null;
        /// <summary>
        /// Shared between Stop on the caller's thread and Run on the worker thread without locking.
        /// </summary>
        private bool _isStopThread = false;

        private bool _IsInProgress = false;
        #endregion

        #region Public Methods
        /// <summary>
        /// Each call creates a new thread and resets the stop flag; a call while a transfer runs
        /// starts a second Run over the same collection.
        /// </summary>
        public void Start()
        {
            _isStopThread = false;
            _thread = new Thread(new ThreadStart(Run));
            _thread.Start();
        }
        public void SetCollection(ItemValueCollection itemCollection)
        {
            _itemCollection = itemCollection;
        }
        #endregion
        #region Thread Methods
        private void Run()
        {
            if (DataTransferStarted != null)
            {
                DataTransferStarted(new EventArgs());
            }

            _IsInProgress = true;

            TextWriter tw = null;
            int i = 0;
            DateTime dStatrt = DateTime.Now;
            foreach (ItemValue item in _itemCollection)
            {
                try
                {
                    VariableDefinition itemdef = _source.Device.GetVariableDefinition(item.Name);
                    // A missing definition is only logged; the item is still read and written.
                    if (itemdef == null)
                    {
                        Log.Error("FDADataItemDefintion " + item.Name + " " + _source.Device.Identity.DeviceTypeCode + "not found while Upload/Download configuration");                      
                    }
                    
                    UploadDownloadItem dli1 = new UploadDownloadItem(item.Name);
                    UploadDownloadItemCollection upItems = new UploadDownloadItemCollection();
                    upItems.Add(dli1);

                    UploadDownloadResultItemCollection resItems = null;
                    DiagnosticInfoCollection diag = null;
                    StatusCode scRes;
                    try
                    {
                        scRes = _source.Read(upItems, out resItems, out diag);
                        if (!StatusCode.IsGood(scRes))
                        {
                            if (DataTransferError != null)
                            {
                                // A bad read status raises the error event with an empty
                                // exception, but the item is still processed with whatever results
                                // came back.
                                DataTransferError(new Exception(), string.Empty, new EventArgs());
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        System.Diagnostics.Debug.Assert(false, exc.Message);
                        Log.Error("Data Transfer Error :", exc);
                        if (DataTransferError != null)
                        {
                            DataTransferError(exc, string.Empty, new EventArgs());
                        }
                    }

                    UploadDownloadResultItemCollection resItems2 = null;
                    UploadDownloadItemCollection uploadItems = new UploadDownloadItemCollection();
                    // If Read threw, resItems is still null here, so this loop throws and the
                    // outer catch logs it, skipping the write and status event for that item.
                    foreach (UploadDownloadResultItem upit in resItems)
                    {
                        if (!StatusCode.IsGood(upit.Statuscode))
                        {
                            continue;
                        }
                        UploadDownloadItem ulItem = new UploadDownloadItem(upit.ItemName, upit.Value);
                        ulItem.IndexType = upit.IndexType;
                        ulItem.IsIndexed = upit.IsIndexed;
                        ulItem.IndexItemList = upit.IndexItemList;
                        ulItem.IndexItemName = upit.IndexItemName;
                        uploadItems.Add(ulItem);
                    }

                    StatusCode scWr = StatusCode.Good;
                    try
                    {
                        // An item with no good read results is reported as Bad without calling
                        // Write.
                        if (uploadItems.Count > 0)
                            scWr = _destination.Write(uploadItems, out resItems2, out diag);
                        else
                            scWr = StatusCode.Bad;

                    }
                    catch (Exception exc)
                    {
                        System.Diagnostics.Debug.Assert(false, exc.Message);
                        Log.Error("Data Transfer Error:", exc);
                        if (DataTransferError != null)
                        {
                            DataTransferError(exc, string.Empty, new EventArgs());
                        }
                    }
                    TimeSpan ts = DateTime.Now - dStatrt;
                    i++;
                    // Remaining time is the average time per finished item times the items left;
                    // e.g. 4 s elapsed after 2 of 10 items gives 2 s each and 16 s to go. Both
                    // spans are wrapped as DateTime values counted from 1 January of year 1.
                    TimeSpan tsint = new TimeSpan(ts.Ticks / i * (_itemCollection.Count - i));
                    DateTime dToFinish = new DateTime(tsint.Ticks);
                    DateTime dElapseTime = new DateTime(ts.Ticks);
                    // Stop is honoured only after the current item has been written; the break
                    // skips that item's status event but still reaches the completion code.
                    if (_isStopThread)
                    {
                        _thread = null;
                        break;
                    }
                    // Integer percentage, e.g. 3 of 8 items gives 37.
                    int iperc = i * 100 / _itemCollection.Count;
                    TransferEventArgs teventArg = new TransferEventArgs(item.Name, scWr, dToFinish, dElapseTime, iperc);

                    if (DataTransferStatus != null)
                        DataTransferStatus(teventArg);
                }
                catch (Exception e)
                {
                    System.Diagnostics.Debug.Assert(false, e.Message);
                    if (tw != null)
                        tw.Close();
                    Log.Error("Error While reading Items :", e);
                }
            }
            if (tw != null)
                tw.Close();
            // Waits one second before marking the transfer finished and raising the completion
            // event.
            Thread.Sleep(1000);
            _isStopThread = true;
            _IsInProgress = false;
            if (DataTransferCompleted != null)
            {
                DataTransferCompleted(new System.EventArgs());
            }
            _thread = null;
        }
        #endregion
        /// <summary>
        /// Only requests the stop and sleeps half a second; it does not wait for Run to finish, so
        /// IsInProgress may still be true afterwards.
        /// </summary>
        public void Stop()
        {
            _isStopThread = true;
            System.Threading.Thread.Sleep(500);
        }

        public bool IsInProgress
        {
            get
            {
                return _IsInProgress;
            }
        }
        public int GetItemsToTransfer()
        {
            return _itemCollection.Count;
        }
        #region IDeviceDataTransfer Members
        /// <summary>
        /// All four events are raised on the worker thread, so handlers that touch UI must marshal
        /// back themselves.
        /// </summary>
        public event DataTransferStartedDelegate DataTransferStarted;
        public event DataTransferStatusDelegate DataTransferStatus;
        public event DataTransferCompletedDelegate DataTransferCompleted;
        public event DataTransferErrorDelegate DataTransferError;
        #endregion
    }
}

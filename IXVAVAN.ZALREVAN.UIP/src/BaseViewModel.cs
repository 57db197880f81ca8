/*
 * Drives valve diagnosis operations on a device through Controller.Device and reports their
 * outcome to a view. Write sequences here are bracketed by UnLock and Lock, which write
 * CoordinatorHartRequest as 1 and 0. Failures are reported either through ShowErrorMessage or
 * through the HandleStatusCode overloads, which set TestResultDataItem to Failure, or to NotTested
 * once IsAborted is set, and relock. Archive listing and archive trend retrieval start a
 * BackgroundWorker whose work is sent back to the UI thread while a modal ProgressWindow is open;
 * the worker's completion closes that window. MonitorProgress follows ValveDiagnosisProgress by
 * subscription, switches to ValveDiagnosisState at 100 percent and sets IsBufferReady when that
 * state reads "10". Trend buffers are read and decoded by ReadTrendChannels and
 * FrameAndReadValues, while GetTrend is left to derived view models.
 */
#region << Using >>

using SOLRELIO;
using SOLRELIO.Client;
using SOLRELIO.Common;
using SOLRELIO.Core;
using SOLRELIO.Data;
using SOLRELIO.FDI;
using SOLRELIO.UI;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;

#endregion << Using >>

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Derived view models must set Container, Controller and TestResultDataItem before use. The
    /// device methods dereference Controller.Device, and the result handlers write
    /// TestResultDataItem without a null check.
    /// </summary>
    public class BaseViewModel : DPIBase
    {
        #region << Data Members >>

        private IFDIApplication _application;
        private IDPIContainer _IDPIContainer;
        private bool _isBufferReady;
        private bool _isStopped;
        private bool _isAborted;
        private EnumDataItem _testResultDataItem;
        private ProgressWindow _progressWindow;
        private IDeviceDataSubscription _IDeviceDataSubscription;
        private IWidgetController _widgetController;
        /// <summary>
        /// Holds the diagnosis mode from UpdateArchiveList until its background work handler writes
        /// it to the device as ValveDiagnosisMode.
        /// </summary>
        private int _TestValue = 0;
        /// <summary>
        /// These two carry GetArchiveTrend's arguments to OnRetrieveArchieveDataWork, which writes
        /// them as ValveDiagnosisMode and NumberOfArchives.
        /// </summary>
        private int _archiveTestValue = 0;
        private int _archiveIndex = 0;
        private HartDateTime _hartDateTime;
        private ObservableCollection<HartDateTime> _hartDateTimeItems;
        /// <summary>
        /// Becomes the DataContext of each new progress window and is replaced whenever a window
        /// opens. The archive loop and the progress subscription write its Value as a percentage
        /// string.
        /// </summary>
        private ProgressInfoData _progressInfoData;
        private IDeviceDataSubscription _diagnosisStateSubscription;
        private BackgroundWorker _progressWork;
        /// <summary>
        /// Default text until a derived view model assigns another unit label.
        /// </summary>
        private string _PressureUnit = "Pressure(bar)";

        #endregion << Data Members >>

        #region << Properties >>

        public IFDIApplication FDIApplication
        {
            get { return this._application; }
            set { this._application = value; }
        }

        public IDPIContainer Container
        {
            get { return this._IDPIContainer; }
            set { this._IDPIContainer = value; }
        }

        /// <summary>
        /// Set to true by OnStateSubscriptionEvent when the diagnosis state reads "10"; nothing in
        /// this class sets it back to false.
        /// </summary>
        public bool IsBufferReady
        {
            get { return this._isBufferReady; }
            set { this._isBufferReady = value; }
        }

        public bool IsProgressStopped
        {
            get { return this._isStopped; }
            set { this._isStopped = value; }
        }

        /// <summary>
        /// Set to true by StopTest and reset by GetArchiveTrend. The test and trend sequences check
        /// it between device steps, and the handlers use it to choose NotTested over Failure.
        /// </summary>
        public bool IsAborted
        {
            get { return this._isAborted; }
            set { this._isAborted = value; }
        }

        public EnumDataItem TestResultDataItem
        {
            get { return this._testResultDataItem; }
            set { this._testResultDataItem = value; }
        }

        public ProgressWindow ProgressControl
        {
            get { return this._progressWindow; }
            set { this._progressWindow = value; }
        }

        public IDeviceDataSubscription DeviceSubscription
        {
            get { return this._IDeviceDataSubscription; }
            set { this._IDeviceDataSubscription = value; }
        }

        public IWidgetController Controller
        {
            get { return this._widgetController; }
            set { this._widgetController = value; }
        }

        public HartDateTime SelectedHartDateTime
        {
            get { return this._hartDateTime; }
            set { this._hartDateTime = value; }
        }

        public ObservableCollection<HartDateTime> HartDateTimeItems
        {
            get { return this._hartDateTimeItems; }
            set { this._hartDateTimeItems = value; }
        }

        public ProgressInfoData ProgressInfoData
        {
            get { return this._progressInfoData; }
            set { this._progressInfoData = value; }
        }

        public IDeviceDataSubscription DiagnosisStateSubscription
        {
            get { return this._diagnosisStateSubscription; }
            set { this._diagnosisStateSubscription = value; }
        }

        public BackgroundWorker ProgressWorker
        {
            get { return this._progressWork; }
            set { this._progressWork = value; }
        }

        /// <summary>
        /// Among the properties here, only this one raises a change notification, so bindings see
        /// later changes to it but not to the others.
        /// </summary>
        public string PressureUnit
        {
            get
            {
                return _PressureUnit;
            }
            set
            {
                _PressureUnit = value;
                OnPropertyChanged("PressureUnit");
            }
        }

        #endregion << Properties >>

        #region << Constructor >>

        /// <summary>
        /// Initializes a new instance of the BaseViewModel class.
        /// </summary>
        public BaseViewModel()
        {
            // Created here so the archive loaders can append to it without a null check; Dispose
            // clears it and sets it to null.
            HartDateTimeItems = new ObservableCollection<HartDateTime>();
        }

        #endregion << Constructor >>

        #region << Methods >>

        /// <summary>
        /// Get an application object.
        /// </summary>
        internal virtual void Initialize()
        {
            // Container must already be assigned. The file dialogs cast the resolved application
            // to IDPIApplication to find their start directory.
            this.FDIApplication = this.Container.Resolve<IFDIApplication>();
        }

        /// <summary>
        /// Get File path
        /// </summary>
        /// <param name="testName">Name of the test to view.</param>
        internal string GetFilePath(string testName)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            // The suggested name is testName, a space and the current tick count, so two exports
            // of the same test get different default names.
            saveFileDialog.FileName = testName + " " + DateTime.Now.Ticks;
            saveFileDialog.InitialDirectory = (FDIApplication as IDPIApplication).Package.AppplicationPath ;
            saveFileDialog.Filter = "CSV File(*.csv)|*.csv";
            bool? result = saveFileDialog.ShowDialog();
            // A cancelled dialog returns false, so the caller gets an empty string and must treat
            // it as no file chosen.
            if (result.Value && !string.IsNullOrEmpty(saveFileDialog.FileName))
            {
                return saveFileDialog.FileName;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Get File path to view an old archive.
        /// </summary>
        internal string GetSaveFilePath()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "CSV File(*.csv)|*.csv";
            openFileDialog.InitialDirectory = (FDIApplication as IDPIApplication).Package.AppplicationPath;
            // As with GetFilePath, an empty string means the user cancelled or picked no file.
            if (openFileDialog.ShowDialog().Value && !string.IsNullOrEmpty(openFileDialog.FileName))
            {                
                return openFileDialog.FileName;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Updates the archive list with the date and time of each archive.
        /// </summary>
        /// <param name="testValue">Value of the test to show in progress bar.</param>
        internal void UpdateArchiveList(int testValue)
        {
            // The mode is stored in a field because the DoWork handler takes no arguments other
            // than the sender and event data.
            _TestValue = testValue;
            ProgressWorker = new BackgroundWorker() { WorkerSupportsCancellation = true };
            ProgressWorker.WorkerReportsProgress = true;
            ProgressWorker.DoWork += OnProgressDoWork;
            ProgressWorker.RunWorkerCompleted += OnProgressWorkCompleted;
            // The worker starts before the window exists. Its body is marshalled to this thread
            // with Dispatcher.Invoke, so it cannot run while this method is still executing here.
            // It runs once ShowDialog pumps messages, by which time ProgressInfoData is assigned.
            ProgressWorker.RunWorkerAsync();

            this.ProgressControl = new ProgressWindow(this.Controller, false);
            this.ProgressControl.DataContext = ProgressInfoData = new ProgressInfoData() { ProgressStatus = this.Controller.Device.ResourceProvider.GetString("res_UpdateListInProgress") };
            // ShowDialog blocks until OnProgressWorkCompleted closes the window after the work
            // finishes.
            ProgressControl.ShowDialog();
        }

        private void OnProgressDoWork(object sender, DoWorkEventArgs e)
        {
            // The whole loop, including each device read and write, runs on the UI thread inside
            // this Invoke; the worker thread only waits for it to finish.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                ItemValueCollection collection = new ItemValueCollection();
                collection.Add(new ItemValue("ValveDiagnosisMode", _TestValue));
                // collection[1] is NumberOfArchives, the entry the loop below rewrites with each
                // archive index. ArchiveRequestedData stays 0 for listing, while GetArchiveTrend
                // writes it as 1.
                collection.Add(new ItemValue("NumberOfArchives", 0));
                collection.Add(new ItemValue("ArchiveRequestedData", 0));
                ItemResultCollection itemResultCollection = null;
                DiagnosticInfoCollection ItemWriteDiagnosticInfos = null;
                // On unlock failure, HandleStatusCode with isUnlocked true records the result and
                // calls Lock. Returning from the lambda still lets the worker complete, which
                // closes the window.
                StatusCode statusCode = UnLock();
                if (StatusCode.IsError(statusCode))
                {
                    string message = string.Format("Failed to unlock device. \nError message = {0}. \nError code = {1}.", statusCode.Message, (uint)statusCode.Code);
                    HandleStatusCode(message, true);
                    return;
                }

                int progressCount = 0;
                // Five archives, indices 0 to 4, are queried. Entries are appended to
                // HartDateTimeItems, which is not cleared here, so a second call adds five more.
                for (int count = 0; count < 5; count++)
                {
                    collection[1].Value = count;
                    statusCode = Controller.Device.Write(new OperationContext(), collection, out itemResultCollection, out ItemWriteDiagnosticInfos);
                    if (StatusCode.IsGood(statusCode))
                    {
                        ItemCollection items = new ItemCollection();
                        items.Add(new Item("ValueBufferDate"));
                        items.Add(new Item("ValueBufferTime"));
                        ItemValueResultCollection itemValueResultCollection = new ItemValueResultCollection();
                        DiagnosticInfoCollection DiagnosticInfoCollection = new DiagnosticInfoCollection();
                        statusCode = Controller.Device.Read(new OperationContext(), items, out itemValueResultCollection, out DiagnosticInfoCollection);
                        // A good read yields the date and time as a pair, which
                        // GetHARTDateTimeCollection turns into one entry. Anything else gives a
                        // placeholder entry.
                        if (StatusCode.IsGood(statusCode) && itemValueResultCollection != null && itemValueResultCollection.Count > 0)
                        {
                            GetHARTDateTimeCollection(itemValueResultCollection, count);
                        }
                        else
                        {
                            // The placeholder number is one-based: index 0 is shown as "EMPTY
                            // ARCHIVE 1".
                            HartDateTimeItems.Add(new HartDateTime(string.Format("{0} {1}", "EMPTY ARCHIVE", count + 1)));
                        }
                    }
                    else
                    {
                        HartDateTimeItems.Add(new HartDateTime(string.Format("{0} {1}", "EMPTY ARCHIVE", count + 1)));
                    }

                    progressCount++;
                    // Each archive adds 20, so the bar reads "20", "40" and so on up to "100"
                    // after the fifth.
                    ProgressInfoData.Value = (progressCount * 20).ToString();
                }

                // The device is relocked after all five archives, whatever their individual
                // results were.
                statusCode = Lock();
                if (StatusCode.IsError(statusCode))
                {
                    Controller.ShowErrorMessage(statusCode.Message);
                }
            }));           
        }

        private void OnProgressWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // RunWorkerCompleted is raised on the thread that started the worker, so the window is
            // closed directly here rather than through the dispatcher.
            if (this.ProgressControl != null)
            {
                this.ProgressControl.Close();
                this.ProgressControl = null;
            }
        }

        private void GetHARTDateTimeCollection(ItemValueResultCollection itemValueResultCollection, int count)
        {
            // Results are taken in pairs, date then time. With the two items read above, the loop
            // runs once, at index 0.
            for (int index = 0; index < itemValueResultCollection.Count; index += 2)
            {
                // A pair with either value null adds nothing. In that case the archive gets
                // neither a date entry nor a placeholder.
                if (itemValueResultCollection[index].Value != null && itemValueResultCollection[index + 1].Value != null)
                {
                    HartDateTimeItems.Add(new HartDateTime(count,
                    Convert.ToDateTime(itemValueResultCollection[index].Value),
                    itemValueResultCollection[index + 1].Value.ToString()));
                }
            }
        }

        /// <summary>
        /// Unlock device to proceed with diagnosis test.
        /// </summary>
        internal StatusCode UnLock()
        {
            // Returns Bad without touching the device when no controller or device is set.
            StatusCode status = StatusCode.Bad;            
            if (Controller == null || Controller.Device == null)
            {
                return (status);
            }
            // Writing 1 unlocks the device and writing 0 in Lock locks it again, so each
            // successful UnLock needs a matching Lock on every exit path.
            status = Controller.Device.Write("CoordinatorHartRequest", 1);
            return status;
        }

        /// <summary>
        /// Lock back device after diagnosis.
        /// </summary>
        internal StatusCode Lock()
        {
            StatusCode status = StatusCode.Bad;            
            if (Controller == null || Controller.Device == null)
            {
                return (status);
            }
            // Like UnLock, this returns Bad without a write when Controller or its device is
            // missing. The HandleStatusCode overloads rely on this when they call Lock with no
            // controller.
            status = Controller.Device.Write("CoordinatorHartRequest", 0);
            return status;
        }

        /// <summary>
        /// Calls the GetTrend command to get archive trend from the device..
        /// </summary>
        /// <param name="archiveIndex">Index of the archive to view.</param>
        /// <param name="testValue">Value of the current test.</param>
        internal void GetArchiveTrend(int archiveIndex, int testValue)
        {
            // A trend retrieval starts with the abort flag cleared, so an earlier StopTest does
            // not turn this run's results into NotTested.
            IsAborted = false;
            _archiveIndex = archiveIndex;
            _archiveTestValue = testValue;

            ProgressWorker = new BackgroundWorker() { WorkerSupportsCancellation = true };
            ProgressWorker.WorkerReportsProgress = true;
            ProgressWorker.DoWork += OnRetrieveArchieveDataWork;
            ProgressWorker.RunWorkerCompleted += OnRetrieveDataWorkCompleted;
            ProgressWorker.RunWorkerAsync();

            this.ProgressControl = new ProgressWindow(this.Controller, true);
            // The retrieval sets no percentage Value, so the bar is shown as indeterminate.
            this.ProgressControl.DataContext = ProgressInfoData = new ProgressInfoData() { IsIndeterminate = true, ProgressStatus = this.Controller.Device.ResourceProvider.GetString("res_GetTrendInProgress") };
            // The abort button is wired to OnAbortClick, which in the base class only closes the
            // window.
            this.ProgressControl.btnAbort.Click += OnAbortClick;
            ProgressControl.ShowDialog();
        }

        private void OnRetrieveArchieveDataWork(object sender, DoWorkEventArgs e)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                StatusCode statusCode = StatusCode.Bad;
                // Unlike the archive listing, this sequence relocks before reading
                // BufferNumberValues and calling GetTrend, so the trend is read while the device
                // is locked.
                statusCode = UnLock();
                if (StatusCode.IsError(statusCode))
                {
                    string message = string.Format("Failed to unlock device. \nError message = {0}. \nError code = {1}.", statusCode.Message, (uint)statusCode.Code);
                    HandleStatusCode(message, true);
                    return;
                }
                ItemResultCollection writeItemResultCollection = null;
                DiagnosticInfoCollection writeItemDiagnosticInfoCollection = null;
                ItemValueCollection itemValueCollection = new ItemValueCollection();
                itemValueCollection.Add(new ItemValue("ValveDiagnosisMode", _archiveTestValue));
                // ArchiveRequestedData as 1 together with NumberOfArchives as the chosen index
                // selects that archive's trend. All three values go in one write call.
                itemValueCollection.Add(new ItemValue("ArchiveRequestedData", 1));
                itemValueCollection.Add(new ItemValue("NumberOfArchives", _archiveIndex));
                statusCode = Controller.Device.Write(new OperationContext(), itemValueCollection, out writeItemResultCollection, out writeItemDiagnosticInfoCollection);
                if (StatusCode.IsError(statusCode))
                {
                    // HandleWriteStatusCode names the first item whose write failed and relocks,
                    // because isUnlocked is true.
                    HandleWriteStatusCode(statusCode.Message, writeItemResultCollection, true);
                    return;
                }
                statusCode = Lock();
                if (StatusCode.IsError(statusCode))
                {
                    Controller.ShowErrorMessage(statusCode.Message);
                    return;
                }
                object bufferNumberValue = null;
                statusCode = Controller.Device.Read("BufferNumberValues", out bufferNumberValue);
                if (StatusCode.IsGood(statusCode) && bufferNumberValue != null)
                {
                    int count = 0;
                    // A value that does not parse leaves count at 0, which takes the branch that
                    // reports there are no data points.
                    int.TryParse(bufferNumberValue.ToString(), out count);
                    if (count > 0)
                    {   
                        // Passing true tells GetTrend the count is already known, so it does not
                        // read it again.
                        GetTrend(count, true);
                    }
                    else
                    {
                        string message = "valueBufferNumValues parameter value is zero. No data points available to plot.";
                        Controller.ShowErrorMessage(message);
                    }
                }
                else
                {
                    Controller.ShowErrorMessage(statusCode.Message);
                }
            }));
        }

        private void OnRetrieveDataWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // CloseProgressWindow queues the close through BeginInvoke and checks ProgressControl
            // again when the queued action runs.
            if (this.ProgressControl != null)
            {
                CloseProgressWindow();
            }
        }

        /// <summary>
        /// Returns Bad immediately when there is no controller or device, without setting
        /// IsAborted.
        /// </summary>
        internal StatusCode StopTest()
        {
            if (Controller == null || Controller.Device == null)
            {
                return (StatusCode.Bad);
            }

            // The flag is set first so the result handlers below, and any sequence checking it
            // between steps, record NotTested instead of Failure.
            IsAborted = true;

            StatusCode status = UnLock();
            string message = null;
            if (StatusCode.IsError(status))
            {
                message = string.Format("Failed to unlock device. \nError message = {0}. \nError code = {1}.", status.Message, (uint)status.Code);
                // Because IsAborted is already true, this overload records NotTested without
                // showing the message, then relocks.
                HandleStatusCode(message, true);
                return status;
            }

            // Writing UserMode as 0 ends the test on the device. StartManualTest set it to the
            // service mode value.
            status = Controller.Device.Write("UserMode", 0);
            if (StatusCode.IsError(status))
            {
                message = string.Format("Failed to write Coordinator_userMode parameter. \nError message = {0}. \nError code = {1}.", status.Message, (uint)status.Code);
                Controller.ShowErrorMessage(message);
                // The device is relocked even though the UserMode write failed, and the write's
                // failure status is returned rather than the lock result.
                Lock();
                return status;
            }

            // The status returned to the caller is the lock result when the UserMode write
            // succeeded.
            status = Lock();
            if (StatusCode.IsError(status))
            {
                message = string.Format("Failed to unlock device. \nError message = {0}. \nError code = {1}.", status.Message, (uint)status.Code);
                Controller.ShowErrorMessage(message);
            }

            return status;
        }

        /// <summary>
        /// Gets the trend for selected archive.
        /// </summary>
        /// <param name="bufferNumberValue">Value of buffer number</param>
        /// <param name="isValueAssigned">Flag to indicate value is assigned</param>
        internal virtual StatusCode GetTrend(int bufferNumberValue, bool isValueAssigned)
        {
            // The base class has no trend to read and reports Bad. Derived view models override
            // this to read and plot their own channels.
            return StatusCode.Bad;
        }

        /// <summary>
        /// Saves the test to the historical archive with the given index.
        /// </summary>
        /// <param name="saveArchiveIndex">Index of the archive to save.</param>
        /// <param name="testValue">Value of the test to show in progress bar.</param>
        internal void SaveArchive(int saveArchiveIndex, int testValue)
        {
            // Runs synchronously on the calling thread with no progress window, unlike listing and
            // trend retrieval.
            StatusCode statusCode = StatusCode.Bad;
            statusCode = UnLock();
            if (StatusCode.IsError(statusCode))
            {
                string message = string.Format("Failed to unlock device. \nError message = {0}. \nError code = {1}.", statusCode.Message, (uint)statusCode.Code);
                HandleStatusCode(message, true);
                return;
            }
            ItemResultCollection itemResultCollection = null;
            DiagnosticInfoCollection diagnosticsInfo = null;
            ItemValueCollection itemValueCollection = new ItemValueCollection();
            itemValueCollection.Add(new ItemValue("ValveDiagnosisMode", testValue));
            itemValueCollection.Add(new ItemValue("NumberOfArchives", saveArchiveIndex));
            // The archive is stamped with the local date and time of day at the moment of saving.
            itemValueCollection.Add(new ItemValue("ValueBufferDate", DateTime.Now.Date));
            itemValueCollection.Add(new ItemValue("ValueBufferTime", DateTime.Now.TimeOfDay));

            // Mode, index, date and time go to the device in a single write. A failure is reported
            // per item by HandleWriteStatusCode, which also relocks.
            statusCode = Controller.Device.Write(new OperationContext(), itemValueCollection, out itemResultCollection, out diagnosticsInfo);
            if (StatusCode.IsError(statusCode))
            {
                HandleWriteStatusCode(statusCode.Message, itemResultCollection, true);
                return;
            }
            statusCode = Lock();
            if (StatusCode.IsError(statusCode))
            {
                Controller.ShowErrorMessage(statusCode.Message);
            }
        }

        /// <summary>
        /// Stops the device subscription.
        /// </summary>
        internal virtual void StopDeviceSubscription()
        {
            // The subscription is unsubscribed before it is removed from the device. The field
            // keeps its reference afterwards.
            if (this.DeviceSubscription != null)
            {
                this.DeviceSubscription.Unsubscribe();
                this.Controller.Device.RemoveSubscription(this.DeviceSubscription);
            }
        }

        /// <summary>
        /// Stops the diagnosis state subscription.
        /// </summary>
        internal void StopDiagnosisStateSubscription()
        {
            // Called from OnStateSubscriptionEvent once the state reaches "10".
            if (this.DiagnosisStateSubscription != null)
            {
                this.DiagnosisStateSubscription.Unsubscribe();
                this.Controller.Device.RemoveSubscription(this.DiagnosisStateSubscription);
            }
        }

        /// <summary>
        /// Closes progress window opened while using diagnosis test.
        /// </summary>
        internal void CloseProgressWindow()
        {
            // BeginInvoke lets any thread call this without waiting for the close. The null check
            // inside the queued action covers a window that another path has already closed and
            // nulled.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (this.ProgressControl != null)
                {
                    this.ProgressControl.Close();
                    this.ProgressControl = null;
                }
            }));            
        }

        /// <summary>
        /// Starts a manual diagnosis test: writes the test's settings as the user entered them,
        /// puts the device into the test's diagnosis mode and the service user mode, and marks the
        /// result in progress. A missing setting returns Bad before the device is unlocked.
        /// </summary>
        internal StatusCode StartManualTest(string[] settingItems, ValveDiagnosisMode mode)
        {
            StatusCode lastStatusCode = StatusCode.Bad;
            // settings keeps the order of settingItems, so the index found below names the right
            // entry in the log, and the writes reach the device in the caller's order.
            List<DataItem> settings = settingItems.Select(N => Controller.GetItem(N)).ToList();

            // The test cannot start without a value for each setting, so this returns Bad before
            // the device is unlocked or anything is written.
            int missing = settings.FindIndex(D => D == null || D.UserValue == null);
            if (missing >= 0)
            {
                Log.Error(settingItems[missing] + " value is null");
                return lastStatusCode;
            }

            lastStatusCode = UnLock();

            // When unlock succeeded but IsAborted is already set, the handler takes its NotTested
            // branch, so this message is not shown, and isUnlocked true relocks.
            if (StatusCode.IsError(lastStatusCode) || IsAborted)
            {
                string message = string.Format("Failed to unlock device. \nError message = {0}. \nError code = {1}.",
                    lastStatusCode.Message, (uint)lastStatusCode.Code);

               HandleStatusCode(message,lastStatusCode, true);
                return lastStatusCode;
            }
            // Write the respective parameters aka Air Capacity
            foreach (DataItem setting in settings)
            {
                // Each setting is written by its own name with the value the user entered. The
                // first failure stops the loop and leaves later settings unwritten.
                lastStatusCode = Controller.Device.Write(setting.Name, setting.UserValue);
                if (StatusCode.IsError(lastStatusCode) || IsAborted)
                {
                    string message = string.Format("Failed to write {0} parameter. \nError message = {1}. \nError code = {2}.",
                        setting.Name, lastStatusCode.Message, (uint)lastStatusCode.Code);

                    HandleStatusCode(message, lastStatusCode, true);
                    return lastStatusCode;
                }
                // The setting is marked not hot only after its write succeeded; settings after a
                // failed write keep their state.
                setting.IsHot = false;
            }

            // set to Diagnostic Method
            lastStatusCode = Controller.Device.Write("ValveDiagnosisMode", (int)mode);
            // This overload shows the device's message and records Failure for an error status,
            // records NotTested for a good status under abort, and relocks in both cases.
            if (StatusCode.IsError(lastStatusCode) || IsAborted)
            {
                HandleStatusCode(lastStatusCode, true);
                return lastStatusCode;
            }

            // set to User Mode
            lastStatusCode = Controller.Device.Write("UserMode", (int)UserMode.Service);
            if (StatusCode.IsError(lastStatusCode) || IsAborted)
            {
                HandleStatusCode(lastStatusCode, true);
                return lastStatusCode;
            }

            // The lock comes before the result is set to InProgress. If the lock fails, isUnlocked
            // is false, so the handler does not try to lock again.
            lastStatusCode = Lock();
            if (StatusCode.IsError(lastStatusCode) || IsAborted)
            {

                HandleStatusCode(lastStatusCode, false);
                return lastStatusCode;
            }
            // InProgress is set only after every write and the lock succeeded without an abort.
            TestResultDataItem.SetValue((int)ButterflyTestResult.InProgress);
            return lastStatusCode;
        }

        /// <summary>
        /// Reads the trend channels of a manual test, each given by its first item and start index
        /// (the buffer count is read first unless assigned), trimmed to the buffer count. The
        /// values are null when a read fails or a channel stays empty.
        /// </summary>
        /// <param name="isStepXAxis">True reads the first channel as the step response's time axis.</param>
        /// <param name="isValveSpecial">Per channel, true reads it with the valve's special scaling.</param>
        internal StatusCode ReadTrendChannels(int bufferNumberValue, bool isValueAssigned, int[,] channels, bool isStepXAxis, bool[] isValveSpecial, out List<double>[] values)
        {
            // Starts as Bad. With an assigned count and a channels array without rows, no read
            // happens and Bad is returned with values set to an empty array.
            StatusCode statusCode = StatusCode.Bad;
            values = null;

            if (!isValueAssigned)
            {
                // This placeholder is replaced by the device read; only the result of the out
                // argument is used.
                object valueBufferNumValues = 00;

                // The count is read only when the caller has none. When isValueAssigned is true,
                // the bufferNumberValue argument is used as given.
                statusCode = Controller.Device.Read(Definitions.s_BufferNumberValues, out valueBufferNumValues);
                if (StatusCode.IsError(statusCode) || IsAborted)
                {
                    HandleStatusCode("Failed to read valueBufferNumValues from device", statusCode, false);
                    return statusCode;
                }
                // A good status with a null value is reported as a failure, but the returned
                // status is the good one from the read.
                if (valueBufferNumValues == null)
                {
                    HandleStatusCode("BufferNumber value is empty", statusCode, false);
                    Log.Error("BufferNumber value is null");
                    return statusCode;
                }
                // If the value does not parse, bufferNumberValue stays 0, so every list is trimmed
                // to empty and no points are added.
                bufferNumberValue = 0;
                int.TryParse(valueBufferNumValues.ToString(), out bufferNumberValue);
            }

            // Each row of channels describes one channel: column 0 is the first valueBuffer index
            // and column 1 the start index. isValveSpecial needs an entry for every row.
            List<double>[] read = new List<double>[channels.GetLength(0)];
            for (int channel = 0; channel < read.Length; channel++)
            {
                read[channel] = new List<double>();
                // Only the first channel is treated as the x axis. It is scaled as the step
                // response's time axis when isStepXAxis is true.
                statusCode = FrameAndReadValues(channels[channel, 0], channels[channel, 1], bufferNumberValue, read[channel],
                                                channel == 0, channel == 0 && isStepXAxis, isValveSpecial[channel]);
                if (StatusCode.IsError(statusCode) || IsAborted)
                {
                    HandleStatusCode("Failed to read values from device", statusCode, false);
                    return statusCode;
                }
                //In some cases the extracted buffer numbers are more, so removing the extra values at the end
                for (int i = read[channel].Count; i > bufferNumberValue; --i)
                    read[channel].RemoveAt(i - 1);
            }

            // Either every channel has at least one point and all are returned, or values stays
            // null while the status may still be good.
            if (read.All(C => C.Count > 0))
            {
                values = read;
            }
            return statusCode;
        }

        /// <summary>
        /// Reads the columns of a CSV file of trend points: the first two lines are the headers,
        /// a line with fewer columns is skipped.
        /// </summary>
        internal List<double>[] ReadCsvColumns(string filePath, int columnCount)
        {
            // One list per column is created up front, so a file with only header lines returns
            // columnCount empty lists.
            List<double>[] columns = Enumerable.Range(0, columnCount).Select(I => new List<double>()).ToArray();
            // The first two lines of the file are treated as headers. A file with fewer lines
            // returns the empty lists.
            foreach (string line in System.IO.File.ReadAllLines(filePath).Skip(2))
            {
                // Cells are separated by semicolons. Cells beyond columnCount are ignored, and a
                // short line adds to no column so the columns stay equal in length.
                string[] values = line.Split(';');
                if (values.Length < columnCount)
                    continue;
                for (int column = 0; column < columnCount; column++)
                {
                    // A cell that does not parse becomes 0 rather than stopping the read.
                    columns[column].Add(ConvertGraphValue(values[column]));
                }
            }
            return columns;
        }

        /// <summary>
        /// This method will create the Subscription for Progress bar and diagnostics method
        /// </summary>
        internal void MonitorProgress()
        {
            // Each call creates a new subscription with a fresh id and replaces the one held in
            // DeviceSubscription.
            DeviceSubscription = new DeviceDataIntervalSubscription(
                            "TestProgressSubscription",
                            Controller.Device, Guid.NewGuid());
            DeviceSubscription.PublishingInterval = 1;
            DeviceSubscription.isUpdateOnce = false;
            DeviceSubscription.Priority = 1;
            DeviceSubscription.AddItem(new Item("ValveDiagnosisProgress"));
            // The subscription is registered with the device and its handler attached before
            // Subscribe, so the first update is delivered to the handler.
            Controller.Device.AddSubscription(DeviceSubscription);
            DeviceSubscription.DeviceSubscriptionEvent += new DeviceSubscriptionEventDelegate(OnProgressSubscriptionEvent);
            DeviceSubscription.Subscribe();

            ProgressControl = new ProgressWindow(Controller, true);
            ProgressControl.DataContext = ProgressInfoData = new ProgressInfoData() { ProgressStatus = Controller.Device.ResourceProvider.GetString("res_TestInProgress") };
            ProgressControl.btnAbort.Click += new RoutedEventHandler(OnAbortClick);
            // ShowDialog blocks until the window is closed, either by OnStateSubscriptionEvent
            // through CloseProgressWindow or by the abort button.
            ProgressControl.ShowDialog();
        }

        /// <summary>
        /// This is the event handler for progress bar subscription event announcement
        /// </summary>       
        protected void OnProgressSubscriptionEvent(object sender, SubscriptionEvent eventArgs)
        {
            // The event must be a ResultValueItemsEventArgs whose first result carries the
            // progress value; a null anywhere along that path ignores the update.
            if (eventArgs == null || ((ResultValueItemsEventArgs)eventArgs).Response == null || ((ResultValueItemsEventArgs)eventArgs).Response.ResultCollection == null ||
                 ((ItemValueResult)(((ResultValueItemsEventArgs)eventArgs).Response.ResultCollection)[0]).Value == null)
                return;

            double progressValue = 0;
            // Parse to double
            double.TryParse(((ItemValueResult)(((ResultValueItemsEventArgs)eventArgs).Response.ResultCollection)[0]).Value.ToString(), out progressValue);

            // Math.Round rounds halves to the even neighbour, so 42.6 shows as "43" but 42.5 shows
            // as "42".
            ProgressInfoData.Value = Math.Round(progressValue).ToString();           
            // Check the percentage

            if (progressValue >= 100)
            {
                // StopDeviceSubscription does not detach this handler; OnStateSubscriptionEvent
                // detaches it on its first call.
                StopDeviceSubscription();
                // The 200 ms pause blocks the thread delivering this event before the state
                // subscription is created.
                Thread.Sleep(200);
                // Now subscribe for Diagnosis State
                DiagnosisStateSubscription = new DeviceDataIntervalSubscription(
                            "ValveDiagnosisState",
                            Controller.Device, Guid.NewGuid());
                // The state item is polled with a publishing interval of 5, compared with 1 for
                // the progress item.
                DiagnosisStateSubscription.PublishingInterval = 5;
                DiagnosisStateSubscription.isUpdateOnce = false;
                DiagnosisStateSubscription.Priority = 1;
                DiagnosisStateSubscription.AddItem(new Item("ValveDiagnosisState"));
                Controller.Device.AddSubscription(DiagnosisStateSubscription);
                DiagnosisStateSubscription.DeviceSubscriptionEvent += new DeviceSubscriptionEventDelegate(OnStateSubscriptionEvent);
                DiagnosisStateSubscription.Subscribe();
            }
        }
        /// <summary>
        /// This is the event handler for Diagnosis State subscription event announcement
        /// </summary>
        protected void OnStateSubscriptionEvent(object sender, SubscriptionEvent eventArgs)
        {
            // Unbind from Progress subscription.
            DeviceSubscription.DeviceSubscriptionEvent -= OnProgressSubscriptionEvent;

            // Same guard as the progress handler: a missing response or a null first value ignores
            // the update, although the progress handler has already been detached.
            if (eventArgs == null || ((ResultValueItemsEventArgs)eventArgs).Response == null || ((ResultValueItemsEventArgs)eventArgs).Response.ResultCollection == null ||
                 ((ItemValueResult)(((ResultValueItemsEventArgs)eventArgs).Response.ResultCollection)[0]).Value == null)
                return;

            // The value is compared as text, so only a value whose string form is exactly "10"
            // ends the wait.
            if(((ItemValueResult)(((ResultValueItemsEventArgs)eventArgs).Response.ResultCollection)[0]).Value.ToString().Equals("10"))
            {
                // The handler is detached before the subscription stops, so later updates do not
                // reach it. Then IsBufferReady is set and the window is closed.
                DiagnosisStateSubscription.DeviceSubscriptionEvent -= OnStateSubscriptionEvent;
                IsBufferReady = true;
                StopDiagnosisStateSubscription();
                CloseProgressWindow();
            }
        }

        /// <summary>
        /// Handles the abort click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        internal virtual void OnAbortClick(object sender, RoutedEventArgs e)
        {
            // The base only closes the window. It neither sets IsAborted nor stops the
            // subscriptions; derived overrides can add that.
            CloseProgressWindow();
        }

        /// <summary>
        /// Converts the string value to double and returns.
        /// </summary>
        /// <param name="value">An value to convert it to double.</param>
        internal double ConvertGraphValue(string value)
        {
            double result;
            // A failed parse leaves result at 0. double.TryParse uses the current culture for the
            // decimal separator.
            double.TryParse(value, out result);
            return result;
        }

        /// <summary>
        /// Reads the device's valueBuffer items in batches and turns each group of three raw values
        /// into two numbers. Each number has a signed integer part and a fraction in 1/16 steps,
        /// and the numbers are appended to collection. itemIndex and startIndex are advanced
        /// locally to walk through the buffer.
        /// </summary>
        internal StatusCode FrameAndReadValues(int itemIndex, int startIndex, int bufferNumberValue, List<double> collection, bool isXAxis = false, bool isStepXAxis = false, bool isValveSpecial = false)
        {
            StatusCode statusCode = StatusCode.Good;
            ItemValueResultCollection inComingReadItemResultCollection = null;
            int stepConstant = 20;
            int multplyValue = 320;
            double firstValue;
            double secondValue;
            double tempRawData;
            double tempFractional;
            object tempObj = null;
            int timeInterval = 0;
            int scanTimeDues = 0;
            int loopCount = 0;
            // For the step response's x axis, TimeInterval scales every value. If its text does
            // not parse, timeInterval stays 0 and every x value becomes 0.
            if (isStepXAxis)
            {
                statusCode = Controller.Device.Read("TimeInterval", out tempObj);
                if (StatusCode.IsGood(statusCode))
                {
                    int.TryParse(tempObj.ToString(), out timeInterval);
                    scanTimeDues = timeInterval * stepConstant;
                }
                else
                    return statusCode;
            }
            // The loop always runs at least once and makes bufferNumberValue / 22 + 1 passes,
            // using integer division. For 50 that is 3 passes. An abort before a pass breaks out
            // and returns the current status.
            do
            {   if (IsAborted)
                    break;
                ItemCollection readItemCollection = new ItemCollection();
                DiagnosticInfoCollection readItemDiagnosticInfoCollection = null;
                inComingReadItemResultCollection = null;
                // Each inner step adds three consecutive names. From itemIndex 0 and startIndex 0,
                // overCount runs 0, 3, ... 33, giving 12 steps and valueBuffer0 to valueBuffer35.
                // The next pass starts overCount at 36 with a limit of 66, giving 11 steps.
                for (int overCount = itemIndex; overCount <= (startIndex + 33); overCount += 3)
                {
                    readItemCollection.Add(new Item(string.Format("valueBuffer{0}", itemIndex)));
                    readItemCollection.Add(new Item(string.Format("valueBuffer{0}", itemIndex + 1)));
                    readItemCollection.Add(new Item(string.Format("valueBuffer{0}", itemIndex + 2)));
                    itemIndex += 3;
                }
                // All names of the batch are read in one call. A bad status, or an abort seen
                // right after the read, leaves the values gathered so far in collection and
                // returns.
                statusCode = Controller.Device.Read(new OperationContext(), readItemCollection, out inComingReadItemResultCollection, out readItemDiagnosticInfoCollection);
                if (StatusCode.IsGood(statusCode) && !IsAborted)
                {
                    // Min 3bytes are retrieved in one read call so we need to loop through each 3 bytes and calculate the xAxis and yAxis values.
                    for (int scanCount = 0; scanCount < inComingReadItemResultCollection.Count; scanCount += 3)
                    {
                        // A group with any null value is skipped whole, so it adds neither of its
                        // two numbers.
                        if (inComingReadItemResultCollection[scanCount].Value != null && inComingReadItemResultCollection[scanCount + 1].Value != null && inComingReadItemResultCollection[scanCount + 2].Value != null)
                        {
                            // First byte is available in first value of the three and 4 MSBs of 2 byte are available in second value so add the 1 byte(8bit) and 4 bit from second value, then convert the value into signed byte.
                            sbyte value1 = GetSByteValue(inComingReadItemResultCollection[scanCount].Value);

                            // 4 LSBs are available in the second value of the three and for two byte 8 LSBs and 4 MSBs of 16 bit are available in the third and second value so again convert it.
                            byte firstIntDigits = (byte)GetSByteValue(inComingReadItemResultCollection[scanCount + 1].Value);

                            // 4 LSBs of 16 bit are available in the third value
                            byte secondIntDigits = (byte)GetSByteValue(inComingReadItemResultCollection[scanCount + 2].Value);

                            // MSB first 4 digits are stored here as we need only 12 bits.
                            firstValue = value1 + ((firstIntDigits >> 4) & 0x0F) * .0625;

                            // left shift first 4 bits here.
                            tempFractional = (byte)((firstIntDigits & 0x0F) << 4);

                            // Here we grab 4MSB of second 8 bit in 12 bit .
                            tempRawData = (byte)((secondIntDigits >> 4) & 0x0F);
                            // Worked example with results 1, 40 and 92: firstValue = 1 + 2 *
                            // 0.0625 = 1.125. tempFractional = (40 & 15) << 4 = 128, and
                            // tempRawData = (92 >> 4) + 128 = 133, which GetSByteValue wraps to
                            // -123. So secondValue = -123 + (92 & 15) * 0.0625 = -122.25.
                            tempRawData += tempFractional;

                            // we get the tempRawData as signed Byte.
                            sbyte value2 = GetSByteValue(tempRawData);

                            // In Here second half of the 12 bits are stored.
                            secondValue = value2 + ((secondIntDigits & 0x0F) * .0625);
                            if (isValveSpecial)
                            {
                                // With the special scaling, a value at or beyond ±128 becomes 0
                                // and any other value is divided by 8; for example, 1.125 becomes
                                // 0.140625.
                                firstValue = ((firstValue <= -128) || (firstValue >= 128)) ? 0 : firstValue / 8;
                                secondValue = ((secondValue <= -128) || (secondValue >= 128)) ? 0 : secondValue / 8;
                            }
                            else if (!isXAxis)
                            {
                                // Non-axis channels get the same ±128 limit without division. The
                                // x axis is left unchanged unless the valve special flag is set.
                                firstValue = ((firstValue <= -128) || (firstValue >= 128)) ? 0 : firstValue;
                                secondValue = ((secondValue <= -128) || (secondValue >= 128)) ? 0 : secondValue;
                            }
                            // For the step axis, each value is multiplied by 320 and by
                            // TimeInterval. For example, 1.125 with a TimeInterval of 2 becomes
                            // 720.
                            collection.Add(isStepXAxis ? firstValue * multplyValue * timeInterval : firstValue);
                            collection.Add(isStepXAxis ? secondValue * multplyValue * timeInterval : secondValue);
                        }
                    }
                }
                else
                    return statusCode;

                loopCount++;
                // startIndex moves on by 33 per pass, while itemIndex already points past the last
                // name read, so the next batch continues from there.
                startIndex += 33;

            } while (loopCount <= (bufferNumberValue / 22));
            // Returns the status of the last read, or of the TimeInterval read when that was the
            // last device call.
            return statusCode;
        }

        /// <summary>
        /// Gets the SByte value of the parameter passed and returns SByte (-128 to 127) value.
        /// </summary>
        /// <param name="val">Any valid value to get SByte value.</param>
        internal sbyte GetSByteValue(object val)
        {
            // Parses the value's text as an int and casts it to sbyte, which wraps in the default
            // unchecked context. For example, 200 becomes -56, and casting back to byte restores
            // 200. Text that is not an integer, such as "1.5", yields 0. A null argument throws
            // inside the try, is logged and also yields 0.
            sbyte value = 0;
            try
            {
                int convertedValue = 0;
                if (int.TryParse(val.ToString(), out convertedValue))
                {
                    value = (sbyte)convertedValue;
                }
            }
            catch (Exception ex)
            {
                Log.Error("Error occured while converting value ", ex);
            }
            return value;
        }

        /// <summary>
        /// Handles the status code returned from DPI framework.
        /// </summary>
        /// <param name="statusCode">The status code.</param>
        /// <param name="isUnlocked">Flag indicates whether unlocked the device or not.</param>
        internal void HandleStatusCode(StatusCode statusCode, bool isUnlocked = false)
        {
            // Lock returns Bad without writing when Controller is null, so this branch only
            // returns, and no result is recorded.
            if (Controller == null)
            {
                Lock();
                return;
            }

            // An error records Failure whether or not an abort happened. A good status without an
            // abort leaves the test result unchanged.
            if (StatusCode.IsError(statusCode))
            {
                Controller.ShowErrorMessage(statusCode.Message);
                TestResultDataItem.SetValue((int)(EnumDiagnosisResult.Failure));
            }
            else if (this.IsAborted)
            {
                TestResultDataItem.SetValue((int)(EnumDiagnosisResult.NotTested));
            }
            if (isUnlocked)
            {
                Lock();
            }
        }

        /// <summary>
        /// Handles the status code returned from DPI framework.
        /// </summary>
        /// <param name="statusCode">The status code.</param>
        /// <param name="testItem">The test item.</param>
        /// <param name="isUnlocked">Flag indicates whether unlocked the device or not.</param>
        internal void HandleStatusCode(StatusCode statusCode, TestItem testItem, bool isUnlocked = false)
        {
            if (Controller == null)
            {
                Lock();
                return;
            }

            // The test item is driven to 100 and marked completed before the result is chosen, so
            // a failed or aborted test still shows a finished progress.
            testItem.Value = 100;
            testItem.TestProgressDataItem.SetValue((int)EnumDiagnosisTestProgress.TestCompleted);

            if (StatusCode.IsError(statusCode))
            {
                Controller.ShowErrorMessage(statusCode.Message);
                TestResultDataItem.SetValue((int)(EnumDiagnosisResult.Failure));
            }
            else if (this.IsAborted)
            {
                TestResultDataItem.SetValue((int)(EnumDiagnosisResult.NotTested));
            }
            if (isUnlocked)
            {
                Lock();
            }
        }

        /// <summary>
        /// Handles the status code returned from DPI framework.
        /// </summary>
        /// <param name="testItem">The test item.</param>
        /// <param name="isUnlocked">Flag indicates whether unlocked the device or not.</param>
        internal void HandleStatusCode(TestItem testItem, bool isUnlocked = false)
        {
            if (Controller == null)
            {
                Lock();
                return;
            }

            testItem.Value = 100;
            testItem.TestProgressDataItem.SetValue((int)EnumDiagnosisTestProgress.TestCompleted);
            // Without a status code, anything other than an abort counts as Failure, and no
            // message is shown in either case.
            if (this.IsAborted)
            {
                TestResultDataItem.SetValue((int)(EnumDiagnosisResult.NotTested));
            }
            else
            {
                TestResultDataItem.SetValue((int)(EnumDiagnosisResult.Failure));
            }
            if (isUnlocked)
            {
                Lock();
            }
        }

        /// <summary>
        /// Handles the status code returned from DPI framework.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="testItem">The test item.</param>
        /// <param name="isUnlocked">Flag indicates whether unlocked the device or not.</param>
        internal void HandleStatusCode(string message, TestItem testItem, bool isUnlocked = false)
        {
            if (Controller == null)
            {
                Lock();
                return;
            }

            testItem.Value = 100;
            testItem.TestProgressDataItem.SetValue((int)EnumDiagnosisTestProgress.TestCompleted);

            if (this.IsAborted)
            {
                TestResultDataItem.SetValue((int)(EnumDiagnosisResult.NotTested));
            }
            else
            {
                Controller.ShowErrorMessage(message);
                TestResultDataItem.SetValue((int)(EnumDiagnosisResult.Failure));
            }
            if (isUnlocked)
            {
                Lock();
            }
        }

        /// <summary>
        /// Handles the status code returned from DPI framework.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="statusCode">The status code.</param>
        /// <param name="testItem">The test item.</param>
        /// <param name="isUnlocked">Flag indicates whether unlocked the device or not.</param>
        internal void HandleStatusCode(string message, StatusCode statusCode, TestItem testItem, bool isUnlocked = false)
        {
            if (Controller == null)
            {
                Lock();
                return;
            }

            testItem.Value = 100;
            testItem.TestProgressDataItem.SetValue((int)EnumDiagnosisTestProgress.TestCompleted);

            // The result follows the message and the abort flag. An empty message without an abort
            // only completes the test item and relocks when asked.
            if (!string.IsNullOrEmpty(message) && !IsAborted)
            {
                Controller.ShowErrorMessage(message);
                TestResultDataItem.SetValue((int)(EnumDiagnosisResult.Failure));
            }
            else if (this.IsAborted)
            {
                TestResultDataItem.SetValue((int)(EnumDiagnosisResult.NotTested));
            }
            if (isUnlocked)
            {
                Lock();
            }
        }

        /// <summary>
        /// Handles the status code returned from DPI framework.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="statusCode">The status code.</param>
        /// <param name="isUnlocked">Flag indicates whether unlocked the device or not.</param>
        internal void HandleStatusCode(string message, StatusCode statusCode, bool isUnlocked = false)
        {
            if (Controller == null)
            {
                Lock();
                return;
            }

            // Same rule as the overload with a test item, but the test item's progress is not
            // changed.
            if (!string.IsNullOrEmpty(message) && !IsAborted)
            {
                Controller.ShowErrorMessage(message);
                TestResultDataItem.SetValue((int)(EnumDiagnosisResult.Failure));
            }
            else if (this.IsAborted)
            {
                TestResultDataItem.SetValue((int)(EnumDiagnosisResult.NotTested));
            }
            if (isUnlocked)
            {
                Lock();
            }
        }

        /// <summary>
        /// Handles the status code for write diagnosis.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="itemResultCollection">The item result collection.</param>
        /// <param name="isUnlocked">Flag indicates whether unlocked the device or not.</param>
        internal void HandleWriteStatusCode(string message, ItemResultCollection itemResultCollection, bool isUnlocked = false)
        {
            // A null result collection gives no message and no result change; the method only
            // calls Lock, even when isUnlocked is false.
            if (Controller == null || itemResultCollection == null)
            {
                Lock();
                return;
            }
            // Only the first failing item is reported. Its own status code goes into the message,
            // and the message argument supplies the error text.
            ItemResult itemResult = itemResultCollection.Where(I => StatusCode.IsError(I.StatusCode)).FirstOrDefault();
            if (itemResult != null && !IsAborted)
            {
                message = string.Format("Failed to write {0} parameter. \nError message = {1}. \nError code = {2}.", itemResult.Name, message, (uint)itemResult.StatusCode.Code);
                Controller.ShowErrorMessage(message);
                TestResultDataItem.SetValue((int)(EnumDiagnosisResult.Failure));
            }
            else if (this.IsAborted)
            {
                TestResultDataItem.SetValue((int)(EnumDiagnosisResult.NotTested));
            }
            else if (!string.IsNullOrEmpty(message) && !IsAborted)
            {
                // When no single item failed, the caller's message is shown by itself.
                Controller.ShowErrorMessage(message);
                TestResultDataItem.SetValue((int)(EnumDiagnosisResult.Failure));
            }
            if (isUnlocked)
            {
                Lock();
            }
        }

        /// <summary>
        /// Handles the status code returned from DPI framework. 
        /// for test cases of single point, where progress is not shown.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="isUnlocked">Flag indicates whether unlocked the device or not.</param>
        internal void HandleStatusCode(string message, bool isUnlocked = false)
        {
            if (Controller == null)
            {
                Lock();
                return;
            }

            // Used for single-point steps. The message is shown for every non-aborted call,
            // whatever the device status was.
            if (IsAborted)
            {
                TestResultDataItem.SetValue((int)(EnumDiagnosisResult.NotTested));
            }
            else
            {
                Controller.ShowErrorMessage(message); ;
                TestResultDataItem.SetValue((int)(EnumDiagnosisResult.Failure));
            }
            if (isUnlocked)
            {
                Lock();
            }
        }

        protected override void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                if (ProgressWorker != null)
                {
                    // CancelAsync only sets CancellationPending on the worker; it does not
                    // interrupt work already running on the dispatcher.
                    ProgressWorker.CancelAsync();
                    ProgressWorker.Dispose();
                    ProgressWorker = null;
                }
                if (DeviceSubscription != null)
                {
                    // Subscriptions are removed from the device before they are disposed, so
                    // Controller must still be set at this point.
                    Controller.Device.RemoveSubscription(DeviceSubscription);
                    DeviceSubscription.Dispose();
                    DeviceSubscription = null;
                }
                if (DiagnosisStateSubscription != null)
                {
                    Controller.Device.RemoveSubscription(DiagnosisStateSubscription);
                    DiagnosisStateSubscription.Dispose();
                    DiagnosisStateSubscription = null;
                }
                if (HartDateTimeItems != null)
                {
                    // The list is cleared before its reference is dropped, so any view still bound
                    // to it sees it empty.
                    HartDateTimeItems.Clear();
                    HartDateTimeItems = null;
                }
                if (ProgressControl != null)
                {
                    ProgressControl = null;
                }
            }

            // The base class's disposal always runs, including when isDisposable is false.
            base.Dispose(isDisposable);
        }
        #endregion << Methods >>
    }
}

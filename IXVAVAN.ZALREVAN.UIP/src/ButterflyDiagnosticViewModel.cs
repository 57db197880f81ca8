/*
 * Fills the archive drop-down list and the butterfly diagnostic values from the device.
 * UpdateButterflyArchiveList starts a BackgroundWorker and then shows a modal progress window. The
 * worker reads five archive slots, adding one HartDateTime entry per read pair, or a placeholder
 * when a read fails. OnProgressWorkCompleted closes that window, which lets
 * UpdateButterflyArchiveList return. GetButterflyValue reads the current and archived KP and TV
 * values for one slot into DataPoints, converting each through ParseDblValue.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows;
using Log = SOLRELIO.Log;
using Item = SOLRELIO.Data.Item;
using IXVAVAN.ZALREVAN.UIP;
using SOLRELIO.Common;
using SOLRELIO.Client;
using SOLRELIO.Data;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// View model for Butterfly Diagnostics called on when selecting 
    /// tree item "Archive Butterfly Diagnostics" 
    /// </summary>
    public class ButterflyDiagnosticViewModel : BaseViewModel
    {
        /// <summary>
        /// Base item names for the current values; GetButterflyValue appends the archive index to
        /// get the archived names, so index 2 gives "BtrDiagParKPUp2".
        /// </summary>
        private const string PAR_KP_UP = "BtrDiagParKPUp";
        private const string PAR_KP_DOWN = "BtrDiagParKPDown";
        private const string PAR_TV_UP = "BtrDiagParTVUp";
        private const string PAR_TV_DOWN = "BtrDiagParTVDown";

        #region Variables

        /// <summary>
        /// Created in the constructor and only updated property by property afterwards; the setter
        /// raises no change notification.
        /// </summary>
        private ButterFlyDiagnosticsData _DataPoints;

        #endregion
        #region Properties
        public ButterFlyDiagnosticsData DataPoints
        {
            get { return _DataPoints; }
            set { _DataPoints = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Public constructor for ButterflyDiagnosticViewModel and intializes 
        /// the variables.
        /// </summary>
        public ButterflyDiagnosticViewModel()
            : base()
        {
            DataPoints = new ButterFlyDiagnosticsData();
        }
        #endregion

        #region Private variables
        /// <summary>
        /// Replaced with a new worker on every UpdateButterflyArchiveList call.
        /// </summary>
        private BackgroundWorker _ProgressWorker = null;
        #endregion

        #region Methods
        /// <summary>
        /// This method reads the archived information
        /// </summary>
        internal void UpdateButterflyArchiveList()
        {
             // The worker is started before the window exists. Its loop is marshalled through
             // Application.Current.Dispatcher.Invoke. When this method runs on that dispatcher's
             // thread, the loop cannot start until ShowDialog pumps messages, so ProgressInfoData
             // is already assigned by then.
             _ProgressWorker = new BackgroundWorker();
            _ProgressWorker.WorkerSupportsCancellation = true;
            _ProgressWorker.WorkerReportsProgress = true;
            _ProgressWorker.DoWork += new DoWorkEventHandler(OnProgressDoWork);
            _ProgressWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnProgressWorkCompleted);
            _ProgressWorker.RunWorkerAsync();
  
            ProgressControl = new ProgressWindow(Controller, false);
            ProgressControl.DataContext = ProgressInfoData = new ProgressInfoData { ProgressStatus = Controller.Device.ResourceProvider.GetString("res_UpdateListInProgress") };
            ProgressControl.ShowDialog(); 
        }

        /// <summary>
        /// This is the function which checks if the archieved history is populated or not
        /// </summary>
        private void OnProgressDoWork(object sender, DoWorkEventArgs e)
        {
            // With no controller or device, the worker ends at once and the completed handler
            // still closes the window; nothing is added to HartDateTimeItems.
            if (Controller == null || Controller.Device == null)
            {
                Log.Info("ButterflyDiagnosticViewModel::UpdateButterflyArchiveList:Device object is null");
                return;
            }

            int progressValue = 0;
            // The whole loop body runs on the application dispatcher, not the worker thread. That
            // covers the device reads, the collection updates, the progress updates and the
            // sleeps, and the worker blocks until the loop finishes.
            Application.Current.Dispatcher.Invoke(new Action(delegate
            {
                // Five archive slots, 0 to 4, each read as the pair "ButterFlyDiagArchiveData{i}"
                // and "ButterFlyDiagArchiveTime{i}".
                for (int i = 0; i < 5; i++)
                {
                    ItemCollection itemCollection = new ItemCollection();
                    itemCollection.Add(new Item("ButterFlyDiagArchiveData" + i.ToString()));
                    itemCollection.Add(new Item("ButterFlyDiagArchiveTime" + i.ToString()));
                    ItemValueResultCollection itemValueResultCollection = new ItemValueResultCollection();
                    DiagnosticInfoCollection diagInfoCollection = new DiagnosticInfoCollection();

                    StatusCode statusCode = Controller.Device.Read(new OperationContext(), itemCollection,
                        out itemValueResultCollection, out diagInfoCollection);
                    // A bad status, a null result or an empty result each produce a placeholder
                    // numbered from 1, so slot 0 gives "EMPTY ARCHIVE 1".
                    if (StatusCode.IsGood(statusCode) && itemValueResultCollection != null &&
                        itemValueResultCollection.Count > 0)
                    {
                        GetHARTDateTimeCollection(itemValueResultCollection, i);
                    }
                    else
                    {
                        HartDateTimeItems.Add(new HartDateTime(string.Format("{0} {1}", "EMPTY ARCHIVE", i + 1)));
                    }
                    // Each slot adds 20, so the progress text runs "20", "40", and so on up to
                    // "100" after the fifth slot.
                    progressValue++;
                    // Progress
                    ProgressInfoData.Value = (progressValue * 20).ToString();
                    // A 200 ms pause per slot makes the whole loop take at least one second.
                    Thread.Sleep(200);
                }
            }));
        }

        /// <summary>
        /// Closing the window ends ShowDialog in UpdateButterflyArchiveList; the null check covers
        /// a window that was never created.
        /// </summary>
        private void OnProgressWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (ProgressControl != null)
            {
                ProgressControl.Close();
            }
        }

        /// <summary>
        /// This is the function which updates the HartDateTime collection that is bound to the output drop down
        /// </summary>

        private void GetHARTDateTimeCollection(ItemValueResultCollection itemValueResultCollection, int archivedIndex)
        {
            // ItemValueResultCollection contains 2 records
            for (int i = 0; i < itemValueResultCollection.Count; i = i + 2)
            {
                // Results are taken in pairs in request order. The first value goes through
                // Convert.ToDateTime and the second becomes the label text. A pair with either
                // value null is skipped, so that slot adds no entry and no placeholder.
                if (itemValueResultCollection[i].Value != null && itemValueResultCollection[i + 1].Value != null)
                {
                    HartDateTimeItems.Add(new HartDateTime(archivedIndex, Convert.ToDateTime(itemValueResultCollection[i].Value), itemValueResultCollection[i + 1].Value.ToString()));
                }
            }
        }

        /// <summary>
        /// Reads all eight values, the four current ones and the four archived ones for slot index,
        /// in a single Device.Read.
        /// </summary>
        internal void GetButterflyValue(int index)
        {
            if (Controller == null || Controller.Device == null)
            {
                Log.Error("ButterflyDiagnosticViewModel::GetButterflyValue:Device object is null");
                return;
            }
            // With index 3 these become "BtrDiagParKPUp3", "BtrDiagParKPDown3", "BtrDiagParTVUp3"
            // and "BtrDiagParTVDown3".
            string capbufferKPup = String.Format("{0}{1}", PAR_KP_UP, index);
            string capbufferKPdown = String.Format("{0}{1}", PAR_KP_DOWN, index);
            string capbufferTVup = String.Format("{0}{1}", PAR_TV_UP, index);
            string capbufferTVdown = String.Format("{0}{1}", PAR_TV_DOWN, index);

            // Create the collection
            ItemCollection itemCollection = new ItemCollection();
            itemCollection.Add(new Item(PAR_KP_UP));
            itemCollection.Add(new Item(PAR_KP_DOWN));
            itemCollection.Add(new Item(PAR_TV_UP));
            itemCollection.Add(new Item(PAR_TV_DOWN));

            itemCollection.Add(new Item(capbufferKPup));
            itemCollection.Add(new Item(capbufferKPdown));
            itemCollection.Add(new Item(capbufferTVup));
            itemCollection.Add(new Item(capbufferTVdown));

            // Holds the out data of read
            ItemValueResultCollection itemValueResultCollection = new ItemValueResultCollection();
            DiagnosticInfoCollection diagInfoCollection = new DiagnosticInfoCollection();

            // Call the read method
            StatusCode statusCode = Controller.Device.Read(new OperationContext(), itemCollection,
                            out itemValueResultCollection, out diagInfoCollection);

            // On an error status, the message is shown and logged, and DataPoints keeps its
            // previous values.
            if (StatusCode.IsError(statusCode))
            {
                Controller.ShowErrorMessage(statusCode.Message);
                Log.Error("ButterflyDiagnosticViewModel::GetButterflyValue:Unable to read butterfly diagnostics value, return error status code.");
                return;
            }

            // Results are matched by name, not position, so their order does not matter. Unknown
            // names are ignored. A property whose item is missing from the results keeps its
            // earlier value.
            if (itemValueResultCollection.Count > 0)
            {
                // Update the KP and TV values
                foreach (ItemValueResult result in itemValueResultCollection)
                {
                    if (result == null)
                        continue;

                    if (result.Name.Equals(PAR_KP_UP))
                    {
                        // Checking for empty or null
                        DataPoints.KPUpValue = ParseDblValue(result.Name, result.Value);
                    }
                    else if (result.Name.Equals(PAR_KP_DOWN))
                    {
                        DataPoints.KPDownValue = ParseDblValue(result.Name, result.Value);
                    }
                    // Time Response up
                    else if (result.Name.Equals(PAR_TV_UP))
                    {
                        // Checking for empty or null
                        DataPoints.TVUpValue = ParseDblValue(result.Name, result.Value);
                    }
                    // Time response down
                    else if (result.Name.Equals(PAR_TV_DOWN))
                    {
                        // Checking for empty or null
                        DataPoints.TVDownValue = ParseDblValue(result.Name, result.Value);
                    }

                    // KP Up
                    else if (result.Name.Equals(capbufferKPup))
                    {
                        DataPoints.KPUpArchivedValue = ParseDblValue(result.Name, result.Value);
                    }
                    else if (result.Name.Equals(capbufferKPdown))
                    {
                        DataPoints.KPDownArchivedValue = ParseDblValue(result.Name, result.Value);
                    }
                    // Time Response up
                    else if (result.Name.Equals(capbufferTVup))
                    {
                        // Checking for empty or null
                        DataPoints.TVUpArchivedValue = ParseDblValue(result.Name, result.Value);
                    }
                    // Time response down
                    else if (result.Name.Equals(capbufferTVdown))
                    {
                        // Checking for empty or null
                        DataPoints.TVDownArchivedValue = ParseDblValue(result.Name, result.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 when name is null or empty, when value is null, or when parsing fails; only
        /// the parse failure is logged. A stored 0 therefore cannot be told apart from a real zero.
        /// Parsing uses the current culture on value.ToString(), so "12.5" gives 12.5 where '.' is
        /// the decimal separator.
        /// </summary>
        private double ParseDblValue(String name, Object value)
        {
            double dvalue = 0;
            if (string.IsNullOrEmpty(name) || value == null)
                return dvalue;

            bool parseStatus = double.TryParse(value.ToString(), out dvalue);
            if (!parseStatus)
            {
                Log.Error("ButterflyDiagnosticsViewModel::SetValue:Failed to convert the value" );
            }
            return dvalue;
        }
        #endregion
    }
}

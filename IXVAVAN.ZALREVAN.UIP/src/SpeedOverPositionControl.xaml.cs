/*
 * Drives a speed-over-position test screen for a connected device. The constructor creates the
 * view model and makes it the data context. Initialize hands the controller and container to the
 * view model, then reads the YOffSetUp and YOffSetDown values from the device and shows them with
 * two decimals. StartTest runs the test, fetches the trend on a background worker behind a modal
 * progress window, and reads the offsets again when the worker completes. Other handlers load
 * device archives, save and load semicolon-separated point files, print the chart or save it as an
 * image. All of these use UpdateControlState to disable and re-enable the controls together.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using Microsoft.Win32;
using Syncfusion.UI.Xaml.Charts;
using SOLRELIO.UI;
using SOLRELIO.Common;
using SOLRELIO.Controls;
using SOLRELIO.Core;
using SOLRELIO.Data;
using System.IO;
using System.Linq;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Interaction logic for SpeedOverPositionControl.xaml
    /// </summary>
    public partial class SpeedOverPositionControl : CustomUserControl
    {
        #region Fields

        /// <summary>
        /// Backing field for ViewModel; the constructor assigns it once, and every handler reads it
        /// through the property.
        /// </summary>
        private SpeedOverPositionTestViewModel viewmModel;

        #endregion

        #region Properties
        /// <summary>
        /// To get the ViewModel Instance
        /// </summary>
        public SpeedOverPositionTestViewModel ViewModel
        {
            get { return viewmModel; }
            set { viewmModel = value; }
        }

        #endregion

        #region Construction
        /// <summary>
        /// Constructor
        /// </summary>
        public SpeedOverPositionControl()   // Constructor
        {
            InitializeComponent();

            // The chained assignment makes the XAML bindings and the code-behind share one view
            // model instance.
            this.DataContext = ViewModel = new SpeedOverPositionTestViewModel();
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Initializing Controls
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // Controller and Container are copied at this point, so they must already be set on
            // the control; they are in place before ViewModel.Initialize runs.
            ViewModel.Controller = this.Controller;
            ViewModel.Container = this.Container;
            ViewModel.Initialize();

            ItemCollection readItems = new ItemCollection();
            readItems.Add(new Item("YOffSetUp"));
            readItems.Add(new Item("YOffSetDown"));

            // The read is asynchronous with priority 1. The text boxes are updated through
            // Dispatcher.BeginInvoke, which queues the work on the control's UI thread whichever
            // thread runs the callback.
            Device.ReadAsync(new OperationContext() { Priority = 1 }, readItems, (readResponse) =>
            {
                // If the device is gone or no response arrived, nothing is shown and the widget
                // button state is not changed.
                if (Device == null || readResponse == null) return;
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Each value is checked on its own, so a missing or null value leaves its text
                    // box unchanged while the other can still be filled.
                    if (readResponse.ResultCollection != null && readResponse.ResultCollection.Contains("YOffSetUp") && readResponse.ResultCollection["YOffSetUp"].Value != null)
                    {
                        // With a numeric value the format rounds to two decimals, for example
                        // 3.456 is shown as 3.46.
                        YOffSetUp.Text = string.Format("{0:0.00}", readResponse.ResultCollection["YOffSetUp"].Value);
                    }

                    if (readResponse.ResultCollection != null && readResponse.ResultCollection.Contains("YOffSetDown") && readResponse.ResultCollection["YOffSetDown"].Value != null)
                    {
                        YOffSetDown.Text = string.Format("{0:0.00}", readResponse.ResultCollection["YOffSetDown"].Value);
                    }

                    ((MethodWidget)Controller.Widget).SetButtonState(MethodPageButtonState.Finished);
                }));
            });

        }

        /// <summary>
        /// To apply Labels form Device.
        /// </summary>
        public override void ApplyLabels()
        {
            // Every caption is looked up by resource key from the device's resource provider, so
            // texts follow the device's language resources.
            gbArchiveLastTestResult.Header = Device.ResourceProvider.GetString("res_ArchiveLastTestResult");

            txtArchiveSelection.Text = Device.ResourceProvider.GetString("res_ArchiveSelection");

            btnSave.Content = Device.ResourceProvider.GetString("res_Save");

            gbCalculatedOffsetValues.Header = Device.ResourceProvider.GetString("res_CalculatedOffsetValues");

            txtYoffSetUp.Text = Device.ResourceProvider.GetString("res_YOffSetUp");
            txtYoffSetDown.Text = Device.ResourceProvider.GetString("res_YOffSetDown");

            btnUpdateList.Content = Device.ResourceProvider.GetString("res_UpdateList");

            gbDeviceArchiveLists.Header = Device.ResourceProvider.GetString("res_DeviceArchiveLists");

            txtSpeedOverPositionTest.Text = Device.ResourceProvider.GetString("res_SpeedOverPositionTest");
            lnsSpeed.Label = Device.ResourceProvider.GetString("res_UniversalInput");


            gbTestInfo.Header = Device.ResourceProvider.GetString("res_TestInformation");
            txtInfo.Text = Device.ResourceProvider.GetString("res_SpeedOverPositionTestInfo");

            // The Y axis is speed and the X axis is position, the same order the saved file uses
            // for its columns.
            numericalYAxisLabel.Header = Device.ResourceProvider.GetString("res_Speed");
            numericalXAxisLabel.Header = Device.ResourceProvider.GetString("res_Position");

        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Update List Click event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUpdateListClick(object sender, RoutedEventArgs e)
        {
            // Clears the existing entries before requesting the list again, so entries from an
            // earlier request do not stay mixed with the new ones.
            ViewModel.HartDateTimeItems.Clear();
            ViewModel.UpdateArchiveList(5);
        }

        /// <summary>
        /// MouseDoubleClick event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // An index of -1 marks an entry with no archive behind it, so nothing is fetched.
            if (ViewModel.SelectedHartDateTime == null || ViewModel.SelectedHartDateTime.Index == -1)
                return;

            // Clears the chart points before loading the trend of the selected archive.
            ViewModel.DataPoints.Clear();
            ViewModel.GetArchiveTrend(ViewModel.SelectedHartDateTime.Index, 5);

        }

        /// <summary>
        /// Archive Save Click event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnArchiveSaveClick(object sender, RoutedEventArgs e)
        {
            //Disable Controls
            UpdateControlState(false);

            // The controls were disabled above, so this early exit must re-enable them before
            // returning.
            if (cmbArchive.SelectedIndex == -1)
            {
                UpdateControlState(true);
                return;
            }

            // The combo box position is passed directly as the archive index.
            ViewModel.SaveArchive(cmbArchive.SelectedIndex, 5);

            //Enable Controls
            UpdateControlState(true);
        }

        /// <summary>
        /// Save Trend data to the file from the DataPoints
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            // An empty path returns without writing anything.
            var filePath = ViewModel.GetFilePath("SpeedOverPosition");
            if (string.IsNullOrEmpty(filePath) || ViewModel.DataPoints == null)
                return;


            // File layout is two header lines followed by one "position;speed" line per point. For
            // example, a point with X 25 and Y 40 becomes "25;40".
            StringBuilder sb = new StringBuilder();
            //first line will be header text
            sb.AppendLine("XYPlot");
            sb.AppendLine("Position%;Speed%");
            string newLine;
            foreach (SpeedOverPositionData item in ViewModel.DataPoints)
            {
                // string.Format uses the current culture, so decimals may use a comma; the
                // semicolon separator keeps such values apart.
                newLine = string.Format("{0};{1}", item.XAxis, item.YAxis);
                sb.AppendLine(newLine);
            }
            // WriteAllText replaces any existing file at the path.
            File.WriteAllText(filePath, sb.ToString());
        }

        /// <summary>
        /// Print Click event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPrintClick(object sender, RoutedEventArgs e)
        {
            speedOverPositionChart.Print(HorizontalAlignment.Center, VerticalAlignment.Center, new Thickness(1), false, true);
        }

        /// <summary>
        ///  Load CSV file and display in Chart event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLoadClick(object sender, RoutedEventArgs e)
        {
            // The same path chooser is used for loading a file back in.
            var filePath = ViewModel.GetSaveFilePath();
            if (string.IsNullOrEmpty(filePath))
                return;
            int rowNumber = 0;
            // Points are cleared before reading, so if reading fails partway, only the points
            // added so far stay on the chart.
            ViewModel.DataPoints.Clear();
            try
            {
                using (StreamReader sr = new StreamReader(filePath))
                {
                    while (!sr.EndOfStream)
                    {
                        string[] rows = sr.ReadLine().Split(';');
                        if (rowNumber > 1 && rows.Count() > 1)
                        {
                            ViewModel.DataPoints.Add(new SpeedOverPositionData
                            {
                                XAxis = ConvertGraphValue(rows[0]),
                                YAxis = ConvertGraphValue(rows[1])
                            });
                        }
                        // Counts every line read, skipped ones included, so the header check
                        // depends on line position alone.
                        rowNumber++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown while opening, reading or converting lines is reported in a
                // message box and logged, not rethrown.
                ViewModel.FDIApplication.Frame.FrameUi.ShowMessageBox("Error occured while fetching data", Controller.ResourceProvider.GetString("res_EDP300UIP"));
                SOLRELIO.Log.Error(ex.Message);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Handles the StartTest functionality
        /// </summary>
        internal void StartTest()
        {
            // Clears an abort flag left from an earlier run so it cannot stop this one.
            ViewModel.IsAborted = false;
            ((MethodWidget)Controller.Widget).SetButtonState(MethodPageButtonState.Stop);
            UpdateControlState(false);

            // On a bad status the worker and progress window are skipped, and the method falls
            // through to restore the button state and the controls.
            StatusCode retVal = ViewModel.StartTest();

            if (StatusCode.IsGood(retVal))
            {
                // If MonitorProgress sets IsAborted, no trend fetch is started.
                ViewModel.MonitorProgress();
                if (ViewModel.IsAborted == false)
                {
                    // A new worker is created for each run, and its handlers are attached before
                    // RunWorkerAsync.
                    this.ProgressWorker = new BackgroundWorker() { WorkerSupportsCancellation = true };
                    this.ProgressWorker.WorkerReportsProgress = true;
                    this.ProgressWorker.DoWork += OnProgressDoWork;
                    this.ProgressWorker.RunWorkerCompleted += OnProgressWorkCompleted;
                    this.ProgressWorker.RunWorkerAsync();

                    // ShowDialog blocks StartTest until the window closes. OnProgressWorkCompleted
                    // and OnAbortClick both call CloseProgressWindow, and RunWorkerCompleted is
                    // raised on the UI thread while the dialog's message loop runs.
                    this.ProgressControl = new ProgressWindow(this.Controller, true);
                    ProgressControl.DataContext = this.ProgressDataModel = new ProgressInfoData()
                    {
                        IsIndeterminate = true,
                        ProgressStatus = Controller.Device.ResourceProvider.GetString("res_UpdateListInProgress"),
                    };

                    // The abort button is the user's way to end the wait early.
                    this.ProgressControl.btnAbort.Click += this.OnAbortClick;
                    this.ProgressControl.ShowDialog();
                }
            }

            ((MethodWidget)Controller.Widget).SetButtonState(MethodPageButtonState.Finished);
            // Runs after the dialog returns, whether the run completed, was aborted or failed to
            // start.
            UpdateControlState(true);
        }

        /// <summary>
        /// To get Trend data from instrument in Background
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnProgressDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // DoWork runs on a pool thread, but Invoke runs GetTrend synchronously on the
            // application's UI thread, so the worker only waits for it.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                ViewModel.GetTrend(0, false);
            }));
        }

        /// <summary>
        /// Handling the responses and closing the progress bar windows
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnProgressWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            DiagnosticInfoCollection diagnosticCollection;
            ItemCollection readItems = new ItemCollection();
            readItems.Add(new Item("YOffSetUp"));
            readItems.Add(new Item("YOffSetDown"));
            ItemValueResultCollection itemValueResultCollection;
            // Reads the offsets again synchronously, since the test may have changed them.
            StatusCode retVal = this.Controller.Device.Read(new OperationContext(), readItems, out itemValueResultCollection, out diagnosticCollection);

            // The text boxes are updated only when the read status is good and a result collection
            // came back.
            if (StatusCode.IsGood(retVal) && itemValueResultCollection != null)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (itemValueResultCollection["YOffSetUp"].Value != null)
                    {
                        YOffSetUp.Text = string.Format("{0:0.00}", itemValueResultCollection["YOffSetUp"].Value.ToString());
                    }

                    if (itemValueResultCollection["YOffSetDown"].Value != null)
                    {
                        YOffSetDown.Text = string.Format("{0:0.00}", itemValueResultCollection["YOffSetDown"].Value.ToString());
                    }
                }));
            }
            // The progress window is closed and the controls are re-enabled whatever the read
            // returned.
            this.CloseProgressWindow();
            UpdateControlState(true);
        }

        /// <summary>
        /// Update Abort Button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAbortClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Setting the flag and closing the window lets ShowDialog in StartTest return.
            this.ViewModel.IsAborted = true;
            this.CloseProgressWindow();
            // Enable controls
            UpdateControlState(true);
        }

        /// <summary>
        /// Update Ribbon Controls Enable States
        /// </summary>
        /// <param name="controlState"> To Enable or disable</param>
        private void UpdateControlState(bool controlState)
        {
            // Without a controller, nothing changes, not even the grid.
            if (Controller == null)
                return;

            // True enables the group and shows the Finished button state; false disables it and
            // shows the Stop state.
            if (controlState)
            {
                Controller.EnableGroup("StartpositionLayout");
                ((MethodWidget)Controller.Widget).SetButtonState(MethodPageButtonState.Finished);
            }
            else
            {
                Controller.DisableGroup("StartpositionLayout");
                ((MethodWidget)Controller.Widget).SetButtonState(MethodPageButtonState.Stop);
            }

            if (grdSpeedOverPosition != null)
            {
                grdSpeedOverPosition.IsEnabled = controlState;
            }
        }

        /// <summary>
        /// Save Graph View into Image form
        /// </summary>
        internal void SaveGraphControl()
        {
            // The image path is the package application path followed by a fixed relative file
            // name.
            string path = string.Format("{0}{1}", ((IDPIApplication)FDIApplication).Package.AppplicationPath, @"\AppData\Images\SpeedResponseGraph.jpg");
            byte[] bitmap = Screenshot.GetJpgImage(speedOverPositionChart, 1, 90);
            SaveStearmAsImage(path, bitmap);
        }

        /// <summary>
        /// Check all properties and dispose to save memory and cache cleanup
        /// </summary>
        /// <param name="isDisposable"></param>
        public override void Dispose(bool isDisposable)
        {
            // The view model is disposed only when isDisposable is true, while the base class is
            // always called.
            if (isDisposable)
            {
                if (this.ViewModel != null)
                {
                    this.ViewModel.Dispose();
                }
            }

            base.Dispose(isDisposable);
        }
        #endregion

    }
}

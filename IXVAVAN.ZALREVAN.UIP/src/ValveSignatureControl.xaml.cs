/*
 * Runs a valve signature test page and charts its results. The constructor creates the view model
 * and makes it the DataContext. Initialize passes the controller and container to it and sets the
 * default chart layout. Button clicks call the view model to list archives, load an archive trend,
 * save an archive, and save or load data points. StartTest locks the page, starts the test and,
 * unless aborted, shows a modal progress window while a background worker fetches the trend.
 * Legend check boxes and FlipGraphAxis change the eight line series by their visibility, binding
 * paths and axes.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using SOLRELIO.Core;
using SOLRELIO.Common;
using SOLRELIO.Controls;
using SOLRELIO.UI;
using Syncfusion.UI.Xaml.Charts;
using System.Windows.Media.Effects;
using System.ComponentModel;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Interaction logic for ValveSignatureControl.xaml
    /// </summary>
    public partial class ValveSignatureControl : CustomUserControl
    {
        #region Private

        /// <summary>
        /// X Axis for Pressure Chart
        /// </summary>
        private NumericalAxis _pressChartXAxisBase2D;

        #endregion Private

        #region Properties

        /// <summary>
        /// Property for View Model
        /// </summary>
        public ValveSignatureTestViewModel ViewModel { get; set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ValveSignatureControl()
        {
            // InitializeComponent must run first, because the view model and every handler below
            // use the named XAML elements it creates.
            InitializeComponent();

            //create new view model
            this.DataContext = this.ViewModel = new ValveSignatureTestViewModel();
        }

        #endregion Constructor

        #region Overridden Methods

        /// <summary>
        ///Inherited method for initialization 
        /// </summary>
        public override void Initialize()
        {
            // ViewModel.Initialize runs only after Controller and Container are copied into the
            // view model, so it can use both. FlipGraphAxis(false) then puts every series on the
            // unflipped layout and the numericalPressureYAxis.
            base.Initialize();
            ViewModel.Controller = Controller;
            ViewModel.Container = this.Container;
            ViewModel.Initialize();
            FlipGraphAxis(false);
        }

        /// <summary>
        /// Apply labels
        /// </summary>
        public override void ApplyLabels()
        {
            //Text according to data dictionary
            txtValveSignature.Text = Device.ResourceProvider.GetString("res_ValveSignatureTest");
            // The chained assignment gives the legend text block and the chart series the same
            // resource string, so legend and series label always match.
            txtUniversalInputOpen.Text = lnsUniversalInputOpen.Label = Device.ResourceProvider.GetString("res_UniversalInputOpen");
            txtPressureOutPut1Open.Text = lnsPressureOutPut1Open.Label = Device.ResourceProvider.GetString("res_PressureOutPut1Open");
            txtPressureOutPut2Open.Text = lnsPressureOutPut2Open.Label = Device.ResourceProvider.GetString("res_PressureOutPut2Open");
            txtSupplyPressureOpen.Text = lnsSupplyPressureOpen.Label = Device.ResourceProvider.GetString("res_SupplyPressureOpen");
            txtUniversalInputClose.Text = lnsUniversalInputClose.Label = Device.ResourceProvider.GetString("res_UniversalInputClose");
            txtPressureOutPut1Close.Text = lnsPressureOutPut1Close.Label = Device.ResourceProvider.GetString("res_PressureOutPut1Close");
            txtPressureOutPut2Close.Text = lnsPressureOutPut2Close.Label = Device.ResourceProvider.GetString("res_PressureOutPut2Close");
            txtSupplyPressureClose.Text = lnsSupplyPressureClose.Label = Device.ResourceProvider.GetString("res_SupplyPressureClose");
            btnUpdateList.Content = Device.ResourceProvider.GetString("res_UpdateList");
            gbDeviceArchiveLists.Header = Device.ResourceProvider.GetString("res_DeviceArchiveLists");
            gbArchiveLastTestResult.Header = Device.ResourceProvider.GetString("res_ArchiveLastTestResult");
            btnSave.Content = Device.ResourceProvider.GetString("res_Save");
            txtArchiveSelection.Text = Device.ResourceProvider.GetString("res_ArchiveSelection");
            gbTestInfo.Header = Device.ResourceProvider.GetString("res_TestInformation");
            txtInfo.Text = Device.ResourceProvider.GetString("res_ValveSignatureTestInfo");
            // These headers match the unflipped layout. FlipGraphAxis sets them again on each
            // call, swapping them when isFlip is true.
            primaryAxis.Header = Device.ResourceProvider.GetString("res_Position");
            secondaryAxis.Header = Device.ResourceProvider.GetString("res_UniversalInputPercentage");         
        }

        #endregion Overridden Methods

        /// <summary>
        /// Shows or hides the pressure output 2 lines
        /// </summary>
        /// <param name="status">true hides the lines</param>
        internal void LegendVisibility(bool status)
        {
            // The argument is inverted: LegendVisibility(true) passes false, which collapses both
            // output 2 lines and unchecks their legend check boxes through UpdateChartVisibility.
            UpdateChartVisibility("lnsPressureOutPut2Open", !status);
            UpdateChartVisibility("lnsPressureOutPut2Close", !status);
        }
       
        #region Event Handlers

        /// <summary>
        /// Event Handler for UpdateList Click
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private void OnUpdateListClick(object sender, RoutedEventArgs e)
        {
            // The list is cleared before UpdateArchiveList refills it, so entries from an earlier
            // update do not stay. Every archive call in this class passes the same 4.
            ViewModel.HartDateTimeItems.Clear();
            ViewModel.UpdateArchiveList(4);
        }

        /// <summary>
        /// Event Handler for double click
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A null selection or an Index of -1 skips the reload. Otherwise both point
            // collections are emptied so the archive trend is not added to the points already
            // drawn.
            if(ViewModel.SelectedHartDateTime != null && ViewModel.SelectedHartDateTime.Index != -1)
            {
                ViewModel.X1DataPoints.Clear();
                ViewModel.X2DataPoints.Clear();
                ViewModel.GetArchiveTrend(ViewModel.SelectedHartDateTime.Index, 4);
            }
        }

        /// <summary>
        /// Event Handler for Archive save click
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private void OnArchiveSaveClick(object sender, RoutedEventArgs e)
        {
            // The page is disabled while SaveArchive runs and enabled again once it returns. A
            // combo box with no selection (SelectedIndex -1) skips the save, but the page is still
            // disabled and enabled again.
            UpdateControlState(false);
            if (cmbArchive.SelectedIndex != -1)
            {
                ViewModel.SaveArchive(cmbArchive.SelectedIndex, 4);
            }
            UpdateControlState(true);
        }

        /// <summary>
        /// Event handler for saving data points
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            //Open save file dialog, save position,flow and pressure details
            string fileStorePath = ViewModel.GetFilePath("ValveSignature");
            // An empty path from a cancelled dialog, or a null point collection, ends the handler
            // without writing a file.
            if (string.IsNullOrEmpty(fileStorePath) ||
                ViewModel.X1DataPoints == null || ViewModel.X2DataPoints == null)
            {
                return;
            }
            ViewModel.SaveDataPoints(fileStorePath);
        }

        /// <summary>
        /// Event handler for the print
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private void OnPrintClick(object sender, RoutedEventArgs e)
        {
            // The chart is printed centred on the page with a margin of 1.0 on each side.
            valveSignatureChart.Print(System.Windows.HorizontalAlignment.Center, System.Windows.VerticalAlignment.Center, new System.Windows.Thickness(1.0, 1.0, 1.0, 1.0), false, true);
        }

        /// <summary>
        /// Event handler for openfile to display data
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private void OnLoadClick(object sender, RoutedEventArgs e)
        {
            // The path comes from GetSaveFilePath even though this handler loads a file. An empty
            // or null result means nothing is loaded.
            string openFilePath = ViewModel.GetSaveFilePath();
            if (string.IsNullOrEmpty(openFilePath))
            {
                return;
            }
            ViewModel.LoadDataPoints(openFilePath);
        }

        /// <summary>
        /// Starts the test and monitors the progress
        /// </summary>
        internal void StartTest()
        {
            // The abort flag is reset so that an abort from an earlier run does not count for this
            // one.
            ViewModel.IsAborted = false;
            (Controller.Widget as MethodWidget).SetButtonState(MethodPageButtonState.TestStarted);
            UpdateControlState(false);

            // If the status is not good, the method skips monitoring and the failure message and
            // goes straight to resetting the buttons and enabling the page.
            StatusCode statusCode = ViewModel.StartTest();
            if (StatusCode.IsGood(statusCode))
            {
                //Monitors the progress of the device and time remains.
                ViewModel.MonitorProgress();

                //Check to display the device progress
                if (!ViewModel.IsAborted)
                {
                    // A new worker is created for each run. It is started before ShowDialog,
                    // because ShowDialog blocks this method until the progress window closes.
                    ProgressWorker = new BackgroundWorker() { WorkerSupportsCancellation = true };
                    ProgressWorker.WorkerReportsProgress = true;
                    ProgressWorker.DoWork += OnProgressDoWork;
                    ProgressWorker.RunWorkerCompleted += OnProgressWorkCompleted;
                    ProgressWorker.RunWorkerAsync();

                    //All controls Disabled, only abort can be done.
                    ProgressControl = new ProgressWindow(Controller,true);
                    // The progress bar is indeterminate because the worker reports no percentage.
                    ProgressControl.DataContext = ProgressDataModel = new ProgressInfoData()
                    {
                        IsIndeterminate = true,
                        ProgressStatus = Controller.Device.ResourceProvider.GetString("res_UpdateListInProgress")
                    };
                    // Abort is the only way out of the progress window besides the worker
                    // finishing. Both paths close the window.
                    ProgressControl.btnAbort.Click += OnAbortClick;
                    // ShowDialog runs its own message loop. This lets the worker's
                    // Dispatcher.Invoke call and RunWorkerCompleted run on the UI thread while
                    // StartTest waits here.
                    ProgressControl.ShowDialog();
                }
                //Device returns the command failed
                else
                {
                    // This branch runs when IsAborted is true after MonitorProgress returns.
                    Controller.Frame.FrameUi.ShowMessageBox("Valve Signature test failed", "Valve Signature Test", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
            (Controller.Widget as MethodWidget).SetButtonState(MethodPageButtonState.TestEnd);
            // The page is enabled again after a successful run, an abort or a failed start.
            UpdateControlState(true);
        }
       
        /// <summary>
        /// Action for Abort button , sets abort flag //cancellation pending for worker etc.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private void OnAbortClick(object sender, RoutedEventArgs e)
        {
            // Closing the progress window makes ShowDialog in StartTest return. StartTest then
            // resets the buttons and enables the page a second time.
            ViewModel.IsAborted = true;
            UpdateControlState(true);
            CloseProgressWindow();
        }

        /// <summary>
        /// Gets called when the process changes, does the Update TAsk call accordingly
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private void OnProgressDoWork(object sender, DoWorkEventArgs e)
        {
            // DoWork runs on a pool thread but sends GetTrend to the UI dispatcher with a blocking
            // Invoke. The trend is therefore read and drawn on the UI thread while the worker
            // thread waits, and RunWorkerCompleted fires only after GetTrend returns.
            Application.Current.Dispatcher.Invoke(new System.Action(() =>
                {
                    //Gets the trend and updates the graph
                    ViewModel.GetTrend(0, false);
                }));
        }

        /// <summary>
        /// Runs when the worker finishes. If Abort has already closed the window,
        /// CloseProgressWindow is called a second time for the same run.
        /// </summary>
        private void OnProgressWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CloseProgressWindow();
            UpdateControlState(true);            
        }

        /// <summary>
        /// Update control state, enables or disables groups
        /// </summary>
        /// <param name="controlState">whether enable or disable</param>
        private void UpdateControlState(bool controlState)
        {
            // With no Controller, nothing changes, not even grdValveSignature.
            if (Controller != null)
            {
                if (controlState == true)
                {
                    // Enabling also sets the TestEnd button state. Disabling sets TestStarted, so
                    // the widget buttons always follow the page's enabled state.
                    Controller.EnableGroup("ParametersGrid");
                    (Controller.Widget as MethodWidget).SetButtonState(MethodPageButtonState.TestEnd);
                }
                else
                {
                    Controller.DisableGroup("ParametersGrid");
                    (Controller.Widget as MethodWidget).SetButtonState(MethodPageButtonState.TestStarted);
                }
                if (grdValveSignature != null)
                {
                    // The whole grid, including the archive and save controls, follows the same
                    // enabled state as the parameter group.
                    grdValveSignature.IsEnabled = controlState;
                }
            }
        }

        /// <summary>
        /// Saves the graph to a jpg file
        /// </summary>
        internal void SaveGraphControl()
        {
            // The relative part begins with a backslash, so AppplicationPath is joined to it as
            // is, with no separator added.
            string imagefullfilepath = string.Format("{0}{1}", ((IDPIApplication)FDIApplication).Package.AppplicationPath, "\\AppData\\Images\\ValveSiagnatureGraph.jpg");
            // The image is the chart as drawn at the moment of the call, in its current flipped or
            // unflipped layout.
            byte[] currentGraph = Screenshot.GetJpgImage(valveSignatureChart, 1.0, 90);
            SaveStearmAsImage(imagefullfilepath, currentGraph);
        }

        /// <summary>
        /// Check the legends of headers in checkBox
        /// Event Handler for Legend Check
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private void OnLegendChecked(object sender, RoutedEventArgs e)
        {
            var checkChartBox = sender as CheckBox;
            // The IsLoaded check ignores Checked and Unchecked events raised while XAML sets the
            // initial IsChecked values. The Tag holds the series name that UpdateChartVisibility
            // matches.
            if (checkChartBox.IsLoaded)
            {
                UpdateChartVisibility(checkChartBox.Tag.ToString(), true);
            }
        }

        /// <summary>
        /// Event Handler for Legend UnCheck
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private void OnLegendUnChecked(object sender, RoutedEventArgs e)
        {
            var checkChartBox = sender as CheckBox;
            if (checkChartBox.IsLoaded)
            {
                UpdateChartVisibility(checkChartBox.Tag.ToString(), false);
            }
        }

        /// <summary>
        /// Update the visibility of the graph chart lines when checkbox is selsected
        /// </summary>
        /// <param name="chartName"></param>
        /// <param name="value"></param>
        private void UpdateChartVisibility(string chartName, bool value)
        {
            // Unknown names fall through to the default case and change nothing.
            switch (chartName)
            {
                case "lnsUniversalInputOpen":

                    lnsUniversalInputOpen.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case "lnsPressureOutPut1Open":
                    lnsPressureOutPut1Open.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case "lnsPressureOutPut2Open":
                    lnsPressureOutPut2Open.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                    // Only the two output 2 cases update their check boxes, because
                    // LegendVisibility changes these lines from code. Setting IsChecked raises
                    // Checked or Unchecked, which calls back here with the same value. The
                    // inequality test then finds them equal and ends the recursion.
                    if (chkPressureOutPut2Open.IsChecked != value)
                        chkPressureOutPut2Open.IsChecked = value;
                    break;
                case "lnsSupplyPressureOpen":
                    lnsSupplyPressureOpen.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case "lnsUniversalInputClose":
                    lnsUniversalInputClose.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case "lnsPressureOutPut1Close":
                    lnsPressureOutPut1Close.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case "lnsPressureOutPut2Close":
                    lnsPressureOutPut2Close.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                    if (chkPressureOutPut2Close.IsChecked != value)
                        chkPressureOutPut2Close.IsChecked = value;
                    break;
                case "lnsSupplyPressureClose":
                    lnsSupplyPressureClose.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Flips Graph Axis
        /// </summary>
        /// <param name="isFlip"></param>
        internal void FlipGraphAxis(bool isFlip)
        {
            //update defaults of both the graphs chart
            primaryAxis.Header = isFlip ? Device.ResourceProvider.GetString("res_UniversalInputPercentage") : Device.ResourceProvider.GetString("res_Position");
            // The intervals swap together with the headers. Unflipped, the primary axis shows
            // position in steps of 20 and the secondary shows universal input in steps of 0.10.
            // Flipped, it is the other way round.
            primaryAxis.Interval = isFlip ? 0.10 : 20;
            secondaryAxis.Header = isFlip ? Device.ResourceProvider.GetString("res_Position") : Device.ResourceProvider.GetString("res_UniversalInputPercentage");
            secondaryAxis.Interval = isFlip ? 20 : 0.10;

            //Flip UniversalInputOpen,LnsUniversalInputClose Graphs
            lnsUniversalInputOpen.XBindingPath = isFlip ? "UniversalInput" : "XAxisValue";
            // Unflipped, a point plots XAxisValue across and UniversalInput up. Flipped,
            // UniversalInput goes across and XAxisValue goes up, so the same points are mirrored
            // about the diagonal.
            lnsUniversalInputOpen.YBindingPath = isFlip ? "XAxisValue" : "UniversalInput";
            lnsUniversalInputClose.XBindingPath = isFlip ? "UniversalInput" : "XAxisValue";
            lnsUniversalInputClose.YBindingPath = isFlip ? "XAxisValue" : "UniversalInput";

            //Flip Pressure YAxis insetData of the isFlip selected y axis mainAxis
            numericalPressureYAxis.Visibility = isFlip ? Visibility.Collapsed : Visibility.Visible;

            //Flip Pressure InsetData YAxis when the isFlip axis doesnt match the numericalPressureYAxis
            if (isFlip)
            {
                // A new axis is made on each flip to true. Its header takes PressureUnit at that
                // moment, and it sits opposite the primary axis, so pressure runs along the top
                // while the primary axis shows universal input.
                _pressChartXAxisBase2D = new NumericalAxis();
                _pressChartXAxisBase2D.Interval = 5;
                _pressChartXAxisBase2D.Header = ViewModel.PressureUnit;
                _pressChartXAxisBase2D.RangePadding = NumericalPadding.Additional;
                _pressChartXAxisBase2D.OpposedPosition = true;
                _pressChartXAxisBase2D.ShowGridLines = false;
                // In flipped mode every pressure series uses this axis for pressure and
                // secondaryAxis for position. secondaryAxis has just been set to the position
                // header with an interval of 20.
                lnsPressureOutPut1Open.XAxis = _pressChartXAxisBase2D;
                lnsPressureOutPut2Open.XAxis = _pressChartXAxisBase2D;
                lnsSupplyPressureOpen.XAxis = _pressChartXAxisBase2D;
                lnsPressureOutPut1Close.XAxis = _pressChartXAxisBase2D;
                lnsPressureOutPut2Close.XAxis = _pressChartXAxisBase2D;
                lnsSupplyPressureClose.XAxis = _pressChartXAxisBase2D;
                lnsPressureOutPut1Open.YAxis = secondaryAxis;
                lnsPressureOutPut2Open.YAxis = secondaryAxis;
                lnsSupplyPressureOpen.YAxis = secondaryAxis;
                lnsPressureOutPut1Close.YAxis = secondaryAxis;
                lnsPressureOutPut2Close.YAxis = secondaryAxis;
                lnsSupplyPressureClose.YAxis = secondaryAxis;
            }
            else
            {
                // This only runs after an earlier flip. The flip-time axis is hidden, and the
                // series' XAxis is reset so the pressure lines use the chart's primary axis again.
                if (_pressChartXAxisBase2D != null)
                {
                    _pressChartXAxisBase2D.Visibility = Visibility.Collapsed;
                    // The interval is changed on an axis that is already hidden and detached from
                    // every series just below.
                    _pressChartXAxisBase2D.Interval = 20;
                }
                lnsPressureOutPut1Open.XAxis = null;
                lnsPressureOutPut2Open.XAxis = null;
                lnsSupplyPressureOpen.XAxis = null;
                lnsPressureOutPut1Close.XAxis = null;
                lnsPressureOutPut2Close.XAxis = null;
                lnsSupplyPressureClose.XAxis = null;
                // All six pressure series go back to the pressure axis made visible above. The
                // universal input series keep the chart's default axes in both modes.
                lnsPressureOutPut1Open.YAxis = numericalPressureYAxis;
                lnsPressureOutPut2Open.YAxis = numericalPressureYAxis;
                lnsSupplyPressureOpen.YAxis = numericalPressureYAxis;
                lnsPressureOutPut1Close.YAxis = numericalPressureYAxis;
                lnsPressureOutPut2Close.YAxis = numericalPressureYAxis;
                lnsSupplyPressureClose.YAxis = numericalPressureYAxis;
            }

            #region Open Graph
            // The pressure bindings swap in the same way as the universal input series. Every
            // series shares XAxisValue, so in either mode all eight lines are plotted against the
            // same quantity.
            lnsPressureOutPut1Open.XBindingPath = isFlip ? "PressureOutPutOne" : "XAxisValue";
            lnsPressureOutPut1Open.YBindingPath = isFlip ? "XAxisValue" : "PressureOutPutOne";
            lnsPressureOutPut2Open.XBindingPath = isFlip ? "PressureOutPutTwo" : "XAxisValue";
            lnsPressureOutPut2Open.YBindingPath = isFlip ? "XAxisValue" : "PressureOutPutTwo";
            lnsSupplyPressureOpen.XBindingPath = isFlip ? "SupplyPressure" : "XAxisValue";
            lnsSupplyPressureOpen.YBindingPath = isFlip ? "XAxisValue" : "SupplyPressure";
            #endregion

            #region Close Graph
            // The close series use the same properties as the open series, so the two curves of
            // each pair can be compared on shared axes.
            lnsPressureOutPut1Close.XBindingPath = isFlip ? "PressureOutPutOne" : "XAxisValue";
            lnsPressureOutPut1Close.YBindingPath = isFlip ? "XAxisValue" : "PressureOutPutOne";
            lnsPressureOutPut2Close.XBindingPath = isFlip ? "PressureOutPutTwo" : "XAxisValue";
            lnsPressureOutPut2Close.YBindingPath = isFlip ? "XAxisValue" : "PressureOutPutTwo";
            lnsSupplyPressureClose.XBindingPath = isFlip ? "SupplyPressure" : "XAxisValue";
            lnsSupplyPressureClose.YBindingPath = isFlip ? "XAxisValue" : "SupplyPressure";
            #endregion

        }

        /// <summary>
        /// Disposing
        /// </summary>
        /// <param name="isDisposable"></param>
        public override void Dispose(bool isDisposable)
        {
            // The view model is disposed only when isDisposable is true. It is then set to null,
            // so a second call skips it. The base class is called in both cases.
            if (isDisposable == true)
            {
                if (ViewModel != null)
                {
                    ViewModel.Dispose();
                    ViewModel = null;
                }
            }
            base.Dispose(isDisposable);
        }
       
       #endregion Event Handlers       
    }
}

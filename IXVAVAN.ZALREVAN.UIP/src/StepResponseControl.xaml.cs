/*
 * Code-behind for the step response test view. The constructor creates one view model and uses it
 * as both DataContext and ViewModel. Initialize passes Controller and Container to that model, and
 * ApplyLabels fills in localized texts. The archive, save, load and print handlers delegate to the
 * model. StartTest locks the UI and starts the test. It then runs a BackgroundWorker whose work is
 * sent back to the UI thread while a modal progress window is open. Completion or abort closes
 * that window and unlocks the UI. Legend check boxes switch chart series on and off by the name
 * stored in their Tag.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Interaction logic for StepResponseControl.Xaml.Cs
    /// </summary>
    public partial class StepResponseControl : CustomUserControl
    {
        #region fields
        /// <summary>
        /// Backing field for ViewModel; Dispose disposes it and sets it to null.
        /// </summary>
        StepResponseTestViewModel dv;
        #endregion


        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="StepResponseControl"/> class.
        /// </summary>
        public StepResponseControl()
        {
            InitializeComponent();
            // The chained assignment gives XAML bindings and code-behind the same view model
            // instance.
            DataContext = ViewModel = new StepResponseTestViewModel();
        }
        #endregion

        #region properties


        public StepResponseTestViewModel ViewModel
        {
            get { return dv; }
            set
            {
                dv = value;
            }
        }
        #endregion

        #region Initialization methods
        /// <summary>
        /// Override of the base class' Initialize() method.
        /// Invoked when the custom control is launched.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // The model gets Controller and Container before its own Initialize runs, so that call
            // can already use them.
            ViewModel.Controller = Controller;
            ViewModel.Container = Container;
            ViewModel.Initialize();
        }

        /// <summary>
        /// Override of the base class' ApplyLabels() method.
        /// Applies the labels in the custom control by getting the resource from the resource manager.
        /// </summary>
        public override void ApplyLabels()
        {
            // Each chart series label and its matching text block get the same resource string
            // from one chained assignment, so legend and side text always agree.
            txtStepResponseTest.Text = Device.ResourceProvider.GetString("res_StepResponseTest");
            lnsUniversalInput.Label = txtUniversalInput.Text = Device.ResourceProvider.GetString("res_UniversalInput");
            lnsPressureOutput1.Label = txtPressureOutput1.Text = Device.ResourceProvider.GetString("res_PressureOutPut1");
            lnsPressureOutput2.Label = txtPressureOutput2.Text = Device.ResourceProvider.GetString("res_PressureOutPut2");
            lnsSupplyPressure.Label = txtSupplyPressure.Text = Device.ResourceProvider.GetString("res_SupplyPressure");
            lnsPosition.Label = txtPosition.Text = Device.ResourceProvider.GetString("res_Position");
            lnsSetpoint.Label = txtSetpoint.Text = Device.ResourceProvider.GetString("res_Setpoint");
            lnsDeviation.Label = txtDeviation.Text = Device.ResourceProvider.GetString("res_Deviation");
            lnsDifferentialPressure.Label = txtDifferentialPressure.Text = Device.ResourceProvider.GetString("res_DifferentialPressure");
            gbDeviceArchiveLists.Header = Device.ResourceProvider.GetString("res_DeviceArchiveLists");
            btnUpdateList.Content = Device.ResourceProvider.GetString("res_UpdateList");
            gbArchiveLastTestResult.Header = Device.ResourceProvider.GetString("res_ArchiveLastTestResult");
            btnSave.Content = Device.ResourceProvider.GetString("res_Save");
            txtArchiveSelection.Text = Device.ResourceProvider.GetString("res_ArchiveSelection");
            gbTestInfo.Header = Device.ResourceProvider.GetString("res_TestInformation");
            txtInfo.Text = Device.ResourceProvider.GetString("res_StepResponseTestInfo");
            NumericalXAxis.Header = Device.ResourceProvider.GetString("res_TimeInMs");
            NumericalYAxis.Header = Device.ResourceProvider.GetString("res_Percentage");
        }

        #endregion

        #region Events
        /// <summary>
        /// Triggered when clicked on update list button
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">Routed event arguments</param>
        private void OnUpdateListClick(object sender, RoutedEventArgs e)
        {
            // The list is cleared first, so afterwards it holds only what UpdateArchiveList
            // supplies; the 3 here is also passed to GetArchiveTrend and SaveArchive.
            ViewModel.HartDateTimeItems.Clear();
            ViewModel.UpdateArchiveList(3);
        }

        /// <summary>
        /// Handle Pressure output 1 legend
        /// </summary>
        internal void LegendVisibility(bool status)
        {
            // A true status (pressure output 2 deactivated) hides pressure output 2, and its legend
            // check box follows the same state.
            UpdateChartVisibility("lnsPressureOutput2", !status);
        }

        /// <summary>
        /// Triggered when double clicked on hart date time
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">Mouse button event arguments</param>
        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Nothing happens with no selection or with an entry whose Index is -1.
            if (ViewModel.SelectedHartDateTime == null || ViewModel.SelectedHartDateTime.Index == -1)
                return;
            // Old points are removed before the selected archive entry's trend is loaded.
            ViewModel.DataPoints.Clear();
            ViewModel.GetArchiveTrend(ViewModel.SelectedHartDateTime.Index, 3);
        }

        /// <summary>
        /// Triggered when archive save button clicked
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">Routed event arguments</param>
        private void OnArchiveSaveClick(object sender, RoutedEventArgs e)
        {
            // The controls stay locked while saving. They are unlocked on both paths, including
            // the early return when no archive slot is chosen in cmbArchive.
            UpdateControlState(false);
            if (cmbArchive.SelectedIndex == -1)
            {
                UpdateControlState(true);
                return;
            }
            ViewModel.SaveArchive(cmbArchive.SelectedIndex, 3);
            UpdateControlState(true);
        }

        /// <summary>
        /// Triggered when clicked on save button
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">Routed event arguments</param>
        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            // Saving needs both a non-empty path and at least one data point; otherwise the
            // handler returns without writing.
            var path = ViewModel.GetFilePath("StepResponse");
            if (string.IsNullOrEmpty(path) || ViewModel.DataPoints == null || ViewModel.DataPoints.Count <= 0)
                return;
            ViewModel.SaveDataPoints(path);
        }

        /// <summary>
        /// Triggered when print button clicked
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">Routed event argument</param>
        private void OnPrintClick(object sender, RoutedEventArgs e)
        {
            stepResponseChart.Print(HorizontalAlignment.Center, VerticalAlignment.Center, new Thickness(1), false, true);
        }

        /// <summary>
        /// Triggerd when clicked on load button
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">Routed event argument</param>
        private void OnLoadClick(object sender, RoutedEventArgs e)
        {
            // An empty path ends the handler without loading.
            var path = ViewModel.GetSaveFilePath();
            if (string.IsNullOrEmpty(path))
                return;
            ViewModel.LoadDataPoints(path);
        }
        #endregion

        #region Command handlers
        /// <summary>
        /// Executes Start test.
        /// </summary>
        internal void StartTest()
        {
            // The abort flag is reset so that an abort from an earlier run cannot skip this run's
            // trend fetch.
            ViewModel.IsAborted = false;
            //Disable save, print, load and start methods
            (Controller.Widget as SOLRELIO.Controls.MethodWidget).SetButtonState(SOLRELIO.UI.MethodPageButtonState.ButtonDisable);
            UpdateControlState(false);
            // If IsGood rejects the returned status code, the progress step is skipped and the UI
            // is unlocked at once.
            var statusCode = ViewModel.StartTest();
            if (SOLRELIO.Common.StatusCode.IsGood(statusCode))
            {
                ViewModel.MonitorProgress();
                // The trend fetch and progress dialog are skipped when IsAborted became true
                // during monitoring.
                if (!ViewModel.IsAborted)
                {
                    // The worker is started before ShowDialog. Its Dispatcher.Invoke call waits
                    // for the UI thread, so the trend is fetched while the modal dialog's message
                    // loop is running.
                    ProgressWorker = new BackgroundWorker() { WorkerSupportsCancellation = true };
                    ProgressWorker.WorkerReportsProgress = true;
                    ProgressWorker.DoWork +=new DoWorkEventHandler(OnProgressDoWork);
                    ProgressWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnProgressWorkCompleted);
                    ProgressWorker.RunWorkerAsync(); 
                    ProgressControl = new ProgressWindow(Controller, true)
                    {
                        DataContext = ProgressDataModel = new ProgressInfoData()
                        {
                            IsIndeterminate = true,
                            ProgressStatus = Controller.Device.ResourceProvider.GetString("res_UpdateListInProgress")
                        }
                    };
                    ProgressControl.btnAbort.Click += OnAbortClick;
                    ProgressControl.ShowDialog();
                }
            }
            //Enable print, save and load buttons.
            (Controller.Widget as SOLRELIO.Controls.MethodWidget).SetButtonState(SOLRELIO.UI.MethodPageButtonState.DefaultFlagMask);
            UpdateControlState(true);
        }

        /// <summary>
        /// Runs on a worker thread, but Dispatcher.Invoke runs the whole GetTrend call
        /// synchronously on the UI thread while the worker waits.
        /// </summary>
        void OnProgressDoWork(object sender, DoWorkEventArgs e)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                ViewModel.GetTrend(0, false);
            }));
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, here the UI thread, so UI
        /// state can be changed directly.
        /// </summary>
        void OnProgressWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CloseProgressWindow();
            UpdateControlState(true);
        }

        /// <summary>
        /// Triggered when abort button clicked
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">Routed event arguments</param>
        void OnAbortClick(object sender, RoutedEventArgs e)
        {
            // The flag is set before the window closes, so the view model can see the abort.
            ViewModel.IsAborted = true;
            CloseProgressWindow();
            UpdateControlState(true);
        }

        /// <summary>
        /// True unlocks and false locks the side-menu group, the method widget buttons and the main
        /// grid.
        /// </summary>
        void UpdateControlState(bool controlState)
        {
            // With no Controller yet, nothing is changed, not even the grid.
            if (Controller == null)
                return;
            //Disable Side menu buttons
            if (controlState)
            {
                // The group name must match the layout group's name exactly.
                Controller.EnableGroup("Stepresponsetestlayout");
                (Controller.Widget as SOLRELIO.Controls.MethodWidget).SetButtonState(SOLRELIO.UI.MethodPageButtonState.DefaultFlagMask);
            }
            else
            {
                Controller.DisableGroup("Stepresponsetestlayout");
                (Controller.Widget as SOLRELIO.Controls.MethodWidget).SetButtonState(SOLRELIO.UI.MethodPageButtonState.ButtonDisable);
            }
            // grdStepResponse is checked for null so the grid is only changed when it exists.
            if (grdStepResponse != null)
            {
                grdStepResponse.IsEnabled = controlState;
            }
        }
        #endregion


        /// <summary>
        /// Only String.Format joins the two parts, so the separator comes from the leading
        /// backslash in the relative part.
        /// </summary>
        internal void SaveGraphControl()
        {
            var filePath = string.Format("{0}{1}", ((SOLRELIO.Core.IDPIApplication)FDIApplication).Package.AppplicationPath, @"\AppData\Images\StepResponseGraph.jpg");
            // The chart is rendered to a JPG with the arguments 1 and 90, and SaveStearmAsImage
            // writes the result to filePath.
            var imageProperty = Screenshot.GetJpgImage(stepResponseChart, 1, 90);
            SaveStearmAsImage(filePath, imageProperty);
        }

        /// <summary>
        /// The IsLoaded check ignores Checked events raised while the control is still loading. The
        /// Tag must hold one of the series names handled in UpdateChartVisibility.
        /// </summary>
        private void OnLegendChecked(object sender, RoutedEventArgs e)
        {
            var checkBox = sender as System.Windows.Controls.CheckBox;
            if (checkBox.IsLoaded)
            {
                UpdateChartVisibility(checkBox.Tag.ToString(), true);
            }
        }

        private void OnLegendUnChecked(object sender, RoutedEventArgs e)
        {
            var checkBox = sender as System.Windows.Controls.CheckBox;
            if (checkBox.IsLoaded)
            {
                UpdateChartVisibility(checkBox.Tag.ToString(), false);
            }
        }

        /// <summary>
        /// Names not listed here are ignored because the switch has no default.
        /// </summary>
        private void UpdateChartVisibility(string chartName, bool value)
        {
            switch (chartName)
            {
                case "lnsUniversalInput": lnsUniversalInput.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case "lnsPressureOutput1": lnsPressureOutput1.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                    break;
                // Pressure output 2 also updates its check box. This can fire OnLegendChecked or
                // OnLegendUnChecked, which calls here again with the same value. That second call
                // sets IsChecked to the value it already has, raises no event, and ends the loop.
                // LegendVisibility relies on this to keep the box in step.
                case "lnsPressureOutput2": lnsPressureOutput2.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                    chkPressureOutput2.IsChecked= value;
                    break;
                case "lnsSupplyPressure": lnsSupplyPressure.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case "lnsPosition": lnsPosition.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case "lnsSetpoint": lnsSetpoint.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case "lnsDeviation": lnsDeviation.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case "lnsDifferentialPressure": lnsDifferentialPressure.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// Dispose method for test view model
        /// </summary>
        /// <param name="isDisposable">cheks if disposable</param>
        public override void Dispose(bool isDisposable)
        {
            // The view model is disposed only when isDisposable is true. Setting ViewModel to null
            // stops a second Dispose from disposing it again.
            if (isDisposable)
            {
                if (ViewModel != null)
                {
                    ViewModel.Dispose();
                    ViewModel = null;
                }
            }
            // base.Dispose runs whatever isDisposable is.
            base.Dispose(isDisposable);
        }

    }
}

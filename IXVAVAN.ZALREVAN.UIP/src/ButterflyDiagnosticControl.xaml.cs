using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Interaction logic for Butterfly Diagnostics
    /// </summary>
    public partial class ButterflyDiagnosticControl : CustomUserControl
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ButterflyDiagnosticControl"/> class.
        /// </summary>
        public ButterflyDiagnosticControl()
        {
            InitializeComponent();
            // The view model is created here so that the list bindings resolve at once; Controller
            // is set in Initialize and again on Loaded.
            DataContext = ViewModel = new ButterflyDiagnosticViewModel();
        }

        ButterflyDiagnosticViewModel dx;

        #endregion

        #region properties



        public ButterflyDiagnosticViewModel ViewModel
        {
            get { return dx; }
            set
            {
                dx = value;
            }
        }

        #endregion

        #region Intialization methods
        /// <summary>
        /// Override of the base class' Initialize() method.
        /// Invoked when the custom control is launched.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // Controller and Container must be set before ViewModel.Initialize runs.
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
            btnUpdateList.Content= Device.ResourceProvider.GetString("res_UpdateList");
            lblIncreased.Content = Device.ResourceProvider.GetString("res_Increased");
            lblDecreased.Content = Device.ResourceProvider.GetString("res_Decreased");
            lbValveStiction.Content = Device.ResourceProvider.GetString("res_ValveStiction");
            lbValveFriction.Content = Device.ResourceProvider.GetString("res_ValveFriction");
            gbDeviceArchiveLists.Header = Device.ResourceProvider.GetString("res_DeviceArchiveLists");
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
            ViewModel.HartDateTimeItems.Clear();
            ViewModel.UpdateButterflyArchiveList();
        }

        /// <summary>
        /// Triggered when double clicked on hart date time
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">Mouse button event arguments</param>
        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // An index of -1 marks an entry with no archive behind it, so no read or progress
            // dialog is started.
            if (ViewModel.SelectedHartDateTime == null || ViewModel.SelectedHartDateTime.Index == -1)
                return;

            // The worker starts before the modal dialog because ShowDialog blocks until the window
            // is closed by completion or abort.
            ProgressWorker = new BackgroundWorker() { WorkerSupportsCancellation = true };
            ProgressWorker.WorkerReportsProgress = true;
            ProgressWorker.DoWork += new DoWorkEventHandler(OnProgressDoWork);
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
        void OnProgressDoWork(object sender, DoWorkEventArgs e)
        {
            // The read and the drawing run on the UI thread because they touch the diagram
            // controls.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                ViewModel.GetButterflyValue(ViewModel.SelectedHartDateTime.Index);
                // In each diagram the current up and down values go to the left-up and right-up
                // positions, and the archived values go to the matching down positions.
                valveFriction.LeftUpValue = ViewModel.DataPoints.KPUpValue;
                valveFriction.LeftDownValue = ViewModel.DataPoints.KPUpArchivedValue;
                valveFriction.RightUpValue = ViewModel.DataPoints.KPDownValue;
                valveFriction.RightDownValue = ViewModel.DataPoints.KPDownArchivedValue;
                valveFriction.DrawRectangle();
                valveStiction.LeftUpValue = ViewModel.DataPoints.TVUpValue;
                valveStiction.LeftDownValue = ViewModel.DataPoints.TVUpArchivedValue;
                valveStiction.RightUpValue = ViewModel.DataPoints.TVDownValue;
                valveStiction.RightDownValue = ViewModel.DataPoints.TVDownArchivedValue;
                valveStiction.DrawRectangle();
            }));
        }
        void OnProgressWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CloseProgressWindow();

        }

        /// <summary>
        /// Triggered when abort button clicked
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">Routed event arguments</param>
        void OnAbortClick(object sender, RoutedEventArgs e)
        {
            // Abort only closes the dialog; the read already queued on the dispatcher still runs.
            CloseProgressWindow();
        }

        private void OnViewLoaded(object sender, RoutedEventArgs e)
        {
            // Controller is set again when the view is loaded, so the view model holds the
            // controller that is current at display time.
            ViewModel.Controller = Controller;
        }

        #endregion
    }
}

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Interaction logic for FastTrendControl.xaml
    /// </summary>
    public partial class FastTrendControl : CustomUserControl
    {
        #region Private

        /// <summary>
        /// Length in seconds of the ranges GetInitialValue knows, by index: minute, hour, day,
        /// month, year.
        /// </summary>
        private static readonly long[] s_RangeSeconds = { EDPConstants.MINUTE, EDPConstants.HOUR, EDPConstants.DAY, EDPConstants.MONTH, EDPConstants.YEAR };

        /// <summary>
        /// Index of the custom range, the item after the five ranges.
        /// </summary>
        private const int CUSTOM_RANGE_INDEX = 5;

        /// <summary>
        /// The custom scale dialog last shown; its StartDate and EndDate bound the custom range.
        /// </summary>
        private CustomScale _CustomScale;

        #endregion Private

        #region Properties

        /// <summary>
        /// Property for View Model
        /// </summary>
        public FastTrendViewModel ViewModel { get; set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public FastTrendControl()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Overridden Methods

        /// <summary>
        /// Creates the view model, hands it the widget's controller and starts the trend
        /// subscription.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            this.DataContext = this.ViewModel = new FastTrendViewModel();
            // Controller and Container must be set before ViewModel.Initialize and the subscription.
            ViewModel.Controller = Controller;
            ViewModel.Container = this.Container;
            ViewModel.Initialize();
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;
            cmbRange.SelectedIndex = 0;
            ViewModel.StartSubcription();
        }

        /// <summary>
        /// Apply labels
        /// </summary>
        public override void ApplyLabels()
        {
            txtSetPoint.Text = lnsSetPoint.Label = Device.ResourceProvider.GetString("res_Setpoint");
            txtPosition.Text = lnsPosition.Label = Device.ResourceProvider.GetString("res_Position");
            percentageAxis.Header = Device.ResourceProvider.GetString("res_Percentage");
            txtRange.Text = Device.ResourceProvider.GetString("res_Range");
            cmbItemMinute.Content = Device.ResourceProvider.GetString("res_Minute");
            cmbItemHour.Content = Device.ResourceProvider.GetString("res_Hour");
            cmbItemDay.Content = Device.ResourceProvider.GetString("res_Day");
            cmbItemMonth.Content = Device.ResourceProvider.GetString("res_Month");
            cmbItemYear.Content = Device.ResourceProvider.GetString("res_Year");
            cmbItemCustom.Content = Device.ResourceProvider.GetString("res_CustomScale");
            chkLog.Content = Device.ResourceProvider.GetString("res_Log");
            btnLoad.Content = Device.ResourceProvider.GetString("res_Load");
        }

        #endregion Overridden Methods

        #region Event Handlers

        /// <summary>
        /// Event Handler for the view model's property change: each new point moves the range.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DataPoints")
            {
                UpdateRange();
            }
        }

        /// <summary>
        /// Event Handler for the range choice; the custom range asks for its dates first.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private void OnRangeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbRange.SelectedIndex == CUSTOM_RANGE_INDEX)
            {
                _CustomScale = new CustomScale(Device);
                _CustomScale.ShowDialog();
            }
            UpdateRange();
        }

        /// <summary>
        /// Event Handler for Log Check: asks for the log file, then starts logging to it
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private void OnLogChecked(object sender, RoutedEventArgs e)
        {
            string filePath = ViewModel.GetFilePath("FastTrend");
            // A cancelled dialog leaves logging off.
            if (string.IsNullOrEmpty(filePath))
            {
                chkLog.IsChecked = false;
                return;
            }
            ViewModel.FilePath = filePath;
            ViewModel.LogChecked = true;
        }

        /// <summary>
        /// Event Handler for Log UnCheck
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private void OnLogUnchecked(object sender, RoutedEventArgs e)
        {
            ViewModel.LogChecked = false;
        }

        /// <summary>
        /// Event handler for openfile to display data
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private void OnLoadClick(object sender, RoutedEventArgs e)
        {
            string openFilePath = ViewModel.GetSaveFilePath();
            // An empty path means the open dialog was cancelled.
            if (string.IsNullOrEmpty(openFilePath))
            {
                return;
            }
            ViewModel.LoadDataPoints(openFilePath);
            UpdateRange();
        }

        #endregion Event Handlers

        #region Private Methods

        /// <summary>
        /// Sets the X axis to the chosen range: the custom scale's dates, or the range's length
        /// from the start GetInitialValue gives.
        /// </summary>
        private void UpdateRange()
        {
            if (cmbRange.SelectedIndex == CUSTOM_RANGE_INDEX)
            {
                dateTimeAxis.Minimum = _CustomScale.StartDate;
                dateTimeAxis.Maximum = _CustomScale.EndDate;
            }
            else
            {
                DateTime minimum = ViewModel.GetInitialValue(cmbRange.SelectedIndex);
                dateTimeAxis.Minimum = minimum;
                dateTimeAxis.Maximum = minimum.AddSeconds(s_RangeSeconds[cmbRange.SelectedIndex]);
            }
        }

        #endregion Private Methods

        #region Dispose

        /// <summary>
        /// Stops the trend subscription and releases the log file before the view model is
        /// disposed.
        /// </summary>
        /// <param name="isDisposable"></param>
        public override void Dispose(bool isDisposable)
        {
            if (isDisposable == true)
            {
                if (ViewModel != null)
                {
                    ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
                    ViewModel.StopDeviceSubscription();
                    ViewModel.ReleaseLogFile();
                    ViewModel.Dispose();
                    ViewModel = null;
                }
            }
            base.Dispose(isDisposable);
        }

        #endregion Dispose
    }
}

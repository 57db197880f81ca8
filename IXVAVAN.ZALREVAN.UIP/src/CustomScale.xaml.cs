using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using SOLRELIO.Controls;
using SOLRELIO.Network;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Interaction logic for CustomScale.xaml
    /// </summary>
    public partial class CustomScale : Window
    {
        #region Public Properties
        /// <summary>
        /// Property to get or set Start Date
        /// </summary>
        public Nullable<DateTime> StartDate
        {
            get;
            set;
        }

        /// <summary>
        /// Property to get or set End Date
        /// </summary>
        public Nullable<DateTime> EndDate
        {
            get;
            set;
        }

        #endregion

        #region Ctor
        /// <summary>
        /// Constructor with device params
        /// </summary>
        /// <param name="device">Object of a device</param>
        public CustomScale(IDevice device)
            : base()
        {
            InitializeComponent();
            // Without a resource provider the labels keep their XAML defaults.
            if (device != null && device.ResourceProvider != null)
            {
                txtStartDate.Text = device.ResourceProvider.GetString("res_StartDate");
                txtEndDate.Text = device.ResourceProvider.GetString("res_EndDate");
                btnOk.Content = device.ResourceProvider.GetString("res_Ok");
                gbCustomScale.Header = device.ResourceProvider.GetString("res_CustomScale");
            }

            // With two or fewer open windows the owner falls back to the first window, index 0,
            // unless it is this window.
            int i = 0;
            if (Application.Current.Windows.Count > 2)
            {
                // WPF already counts this new window, so Count - 2 picks the window opened just
                // before it, e.g. 4 windows gives index 2.
                i = Application.Current.Windows.Count - 2;
            }

            // Setting Owner lets WindowStartupLocation CenterOwner centre the dialog and keeps it
            // above that window.
            if (Application.Current.Windows[i] != this)
            {
                this.Owner = Application.Current.Windows[i];
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// This method is triggered on changing the start date control
        /// </summary>
        /// <param name="sender">Object of an Sender</param>
        /// <param name="e">Object of a routed Event Args</param>
        private void OnStartDateSelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            DatePickerControl control = sender as DatePickerControl;

            if (control == null)
            {
                return;
            }

            // A cleared picker may pass null here, so StartDate can end up null even after a date
            // was chosen.
            this.StartDate = control.SelectedDate;
        }

        /// <summary>
        /// This method is triggered on changing the end date control
        /// </summary>
        /// <param name="sender">Object of an Sender</param>
        /// <param name="e">Object of a routed Event Args</param>
        private void OnEndDateSelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            DatePickerControl control = sender as DatePickerControl;

            if (control == null)
            {
                return;
            }

            // No check against StartDate is made here; the end date may precede the start date.
            this.EndDate = control.SelectedDate;
        }

        /// <summary>
        /// This method is triggered on clicking the OK button
        /// </summary>
        /// <param name="sender">Object of an Sender</param>
        /// <param name="e">Object of a routed Event Args</param>
        private void OnClick(object sender, RoutedEventArgs e)
        {
            // Closing does not set DialogResult, so callers read StartDate and EndDate rather than
            // a confirmed result.
            this.Close();
        }
        #endregion
    }
}

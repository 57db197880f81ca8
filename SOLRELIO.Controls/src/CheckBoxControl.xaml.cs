using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using SOLRELIO.Configuration;
using SOLRELIO.Core;
using SOLRELIO.Data;
using SOLRELIO.Common;
using System.ComponentModel;
using SOLRELIO.Localization;

namespace SOLRELIO.Controls
{
    /// <summary>
    /// CheckBox user control.
    /// </summary>
    public partial class CheckBoxControl : DataControl
    {
        public CheckBoxControl()
        {
            this.InitializeComponent();
            // Hooked here so the handlers already exist when Initialize sets IsChecked.
            chkControl.Checked += new RoutedEventHandler(OnChecked);
            chkControl.Unchecked += new System.Windows.RoutedEventHandler(OnUnChecked);
        }

        /// <summary>
        /// Initialize data bound control based on provided control definition via definition attribute.
        /// Called by controller to initialize provided control definition.
        /// </summary>
        public override void Initialize()
        {
            CheckBoxDefinition checkBoxDefinition = this.Definition as CheckBoxDefinition;
            if (checkBoxDefinition == null) return;
            this.DataItem = this.Controller.GetOrCreateBindableDataItem(checkBoxDefinition.DataItem);
            this.chkControl.Content = this.Device.ResourceProvider.GetString(checkBoxDefinition.Label);
            // When IsDefault is true this raises Checked. DataContext is set only at the end of
            // this method, so OnChecked writes nothing to the data item then, but it still runs
            // the configured action.
            this.chkControl.IsChecked = checkBoxDefinition.IsDefault;
            this.chkControl.IsEnabled = checkBoxDefinition.Enabled;
            // -1 means no width is configured.
            if (!(checkBoxDefinition.Width == -1))
            {
                this.Width = (Double)checkBoxDefinition.Width;
            }
            if (!(string.IsNullOrWhiteSpace(checkBoxDefinition.Margin)))
            {
                // Same four-number margin format (left, top, right, bottom). Fewer than four
                // entries throws.
                string[] margins = checkBoxDefinition.Margin.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                this.Margin = new Thickness(Convert.ToDouble(margins[0]), Convert.ToDouble(margins[1]),
                    Convert.ToDouble(margins[2]), Convert.ToDouble(margins[3]));
            }
            if (!(string.IsNullOrWhiteSpace(checkBoxDefinition.IncludeIf)) && !this.Device.IsFeatureSetMatch(checkBoxDefinition.IncludeIf))
            {
                this.IsEnabled = false;
                this.chkControl.IsEnabled = false;
            }

            // Only an explicit true shows the box. Otherwise it is collapsed and takes no layout
            // space.
            this.chkControl.Visibility = (checkBoxDefinition.Visible == true) ? Visibility.Visible : Visibility.Collapsed;

            //Event Registration
            if (this.DataItem != null)
            {
                // Removed again in Dispose.
                this.DataItem.PropertyChanged += new PropertyChangedEventHandler(OnDataItemPropertyChanged);
            }
            this.Device.ResourceProvider.LanguageChanged += new LanguageChangedDelegate(OnLanguageChanged);
            this.SetDefultValue();
            // Set last. The check handlers read the data item through DataContext and do nothing
            // until it is assigned.
            this.DataContext = this.DataItem;
        }
        /// <summary>
        /// sets the definition's default (IsDefault, as the box shows it) for the dataitem
        /// if it is null or false when checkbox is intialized.
        /// </summary>
        private void SetDefultValue()
        {
            if ((this.DataItem != null && this.DataItem.UserValue == null) || (this.DataItem != null && (this.DataItem.UserValue).Equals(false)))
            {
                this.DataItem.SetValue(((CheckBoxDefinition)this.Definition).IsDefault);
            }
        }

        /// <summary>
        /// sets default value for the dataitem if it is null.
        /// </summary>
        private void SetDefultUserValue()
        {
            if (this.DataItem != null && this.DataItem.UserValue == null)
            {
                this.DataItem.SetValue(true);
            }
        }

        /// <summary>
        /// Synchronize form data based on provided definition and
        /// trigger configured action on data changed.
        /// </summary>
        private void OnDataChanged()
        {
            DataItem dataItem = this.DataContext as DataItem;

            if (dataItem == null || this.Definition == null) return;
            // Called only from the Checked handler, so IsChecked holds a value here.
            dataItem.SetUserValue(chkControl.IsChecked.Value);
            dataItem.Checked = chkControl.IsChecked.Value;
        }

        /// <summary>
        /// This function is used for checked and unchecked the checkbox assigned to a data item shows in screen
        /// </summary>
        /// <param name="value"></param>
        public void SetDataItemChecked(bool value)
        {
            // Calls from a thread other than the control's are ignored, not marshalled.
            if (Dispatcher.CheckAccess())
            {
                chkControl.IsChecked = value;
                DataItem.Checked = value;
                DataItem.Value = value;
            }
        }

        /// <summary>
        /// This function is used to enable or disable checkbox assigned to a data item shows in screen
        /// </summary>
        /// <param name="value"></param>
        public void SetDataItemEnabled(bool value)
        {
            // Calls from a thread other than the control's are ignored, not marshalled.
            if (Dispatcher.CheckAccess())
            {
                chkControl.IsEnabled = value;
                DataItem.Enabled = value;
            }
        }

        /// <summary>
        /// Execute declared action on checkbox check/uncheck.
        /// </summary>
        private void OnCheckboxChecked(bool isChecked)
        {
            CheckBoxDefinition checkBoxDefinition = this.Definition as CheckBoxDefinition;

            //validate action and execute it
            if (this.Device != null && this.Controller != null && checkBoxDefinition != null && !String.IsNullOrEmpty(checkBoxDefinition.ActionType))
            {
                // ActionType is compared case-sensitively against "UseCase", "Event" and
                // "Operation". Any other value runs nothing, and the same action runs on both
                // check and uncheck.
                if ((checkBoxDefinition.ActionType.Equals("UseCase")))
                {
                    this.Device.LaunchUseCase(checkBoxDefinition.Action);
                }
                else if ((checkBoxDefinition.ActionType.Equals("Event")))
                {
                    this.Controller.ExecuteEvent(checkBoxDefinition.Action);
                }
                else if ((checkBoxDefinition.ActionType == "Operation"))
                {
                    this.Controller.ExecuteOperation(checkBoxDefinition.Action);
                }
            }
        }

        /// <summary>
        /// handle culture change
        /// </summary>
        /// <param name="culture"></param>
        public override void OnCultureChanged(string culture)
        {
            base.OnCultureChanged(culture);
        }

        #region Event Handlers

        /// <summary>
        /// Handle language change occur via resource provider
        /// update control content with new language data.
        /// </summary>
        /// <param name="culture">requested language</param>
        void OnLanguageChanged(string culture)
        {
            this.chkControl.Content = this.Device.ResourceProvider.GetString(this.Definition.Label);
        }

        /// <summary>
        /// Forward data item property change event to dispatcher thread.
        /// </summary>
        private void OnDataItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // The change may be raised off the UI thread. BeginInvoke queues the work, so the
                // handler reads the item's values as they are when it runs.
                this.Dispatcher.BeginInvoke(new PropertyChangedEventHandler(OnProcessPropertyChanged), sender, e);
            }
            catch (Exception ex)
            {
                Log.Fatal("Exception captured in dataItem property changed event", ex);
            }
        }

        /// <summary>
        /// Property Changed event handler for dataitem
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnProcessPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DataItem di = sender as DataItem;
            if (di == null)
                return;

            // A null Value stops processing here, including for "IsHot" changes.
            if (di.Value == null)
                return;

            // Changes that arrive before the box is loaded are not shown on it.
            if (e.PropertyName == "Value" && di.Value != null && chkControl != null && chkControl.IsLoaded)
            {
                // Convert.ToBoolean is safer than a direct cast since the property type
                // is object.
                di.Checked = Convert.ToBoolean(di.Value);
                // If the state changes, this raises Checked or Unchecked, which writes the value
                // back as a user value and runs the configured action.
                chkControl.IsChecked = di.Checked;
            }

            if (e.PropertyName == "IsHot")
            {
                // An "IsHot" change syncs the control's visibility from the data item.
                this.Visible = di.Visible;
            }
        }
        void OnUnChecked(object sender, RoutedEventArgs e)
        {
            DataItem dataItem = this.DataContext as DataItem;

            if (dataItem == null || this.Definition == null)
            {
                Log.Error("CheckBox:: OnUnChecked : " + "Failed to typecast DataContext as DataItem." +
                    "DataItem Or Definition is Null.");
                return;
            }

            dataItem.SetUserValue(chkControl.IsChecked.Value);
            dataItem.Checked = chkControl.IsChecked.Value;

            // Runs after the data item is updated, so the action sees the new value.
            OnCheckboxChecked(false);

            if (dataItem.Definition.Source != "Screen")
            {
                chkControl.IsChecked = false;
            }
        }


        void OnChecked(object sender, RoutedEventArgs e)
        {

            // The data item is updated before the action runs.
            OnDataChanged();

            OnCheckboxChecked(true);

            DataItem dataItem = this.DataContext as DataItem;

            if (dataItem == null || this.Definition == null) return;

            if (dataItem.Definition.Source != "Screen")
            {
                chkControl.IsChecked = true;
            }
        }

        void OnLostFocus(object sender, RoutedEventArgs e)
        {
            // On leaving the box, a null user value becomes true.
            SetDefultUserValue();
        }
        #endregion

        #region IDisposable members
        /// <summary>
        /// should be implemented by a derived class for doing
        /// control level disposal logic
        /// </summary>
        /// <param name="isDisposable"></param>
        protected override void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                if (DataItem != null)
                {
                    // Removing with a new delegate works because delegates compare equal by target
                    // and method.
                    DataItem.PropertyChanged -= new PropertyChangedEventHandler(OnDataItemPropertyChanged);
                    DataItem.Dispose();
                }
                if (Device != null && Device.ResourceProvider != null)
                {
                    Device.ResourceProvider.LanguageChanged -= new LanguageChangedDelegate(OnLanguageChanged);
                }
                chkControl.Checked -= new RoutedEventHandler(OnChecked);
                chkControl.Unchecked -= new System.Windows.RoutedEventHandler(OnUnChecked);
                Resources.Clear();
            }
            // Always called, whether or not managed cleanup ran.
            base.Dispose(isDisposable);
        }
        #endregion
    }
}

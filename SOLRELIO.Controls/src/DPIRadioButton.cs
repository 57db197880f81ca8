namespace SOLRELIO.Controls
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using SOLRELIO.UI;
    using SOLRELIO.Data;
    using SOLRELIO.Core;
    using SOLRELIO.Common;

    /// <summary>
    /// Interaction logic for DPIRadioButton.xaml
    /// </summary>
    public partial class DPIRadioButton : DataControl
    {

        #region Fields
        private IDPIContainer container;

        /// <summary>
        /// Gets or sets the container.
        /// </summary>
        /// <value>
        /// The container.
        /// </value>
        public IDPIContainer Container
        {
            get { return container; }
            set { container = value; }
        }

        private DataItem dataItem;
        /// <summary>
        /// Gets or sets the data item.
        /// </summary>
        /// <value>
        /// The data item.
        /// </value>
        public DataItem DataItem
        {
            get { return dataItem; }
            set { dataItem = value; }
        }
        private bool _IsControlEnabled = true;

        /// <summary>
        /// Gets or sets the enabled.
        /// </summary>
        /// <value>
        /// The enabled.
        /// </value>
        public override bool Enabled
        {
            get { return _IsControlEnabled; }
            set
            {

                // Off the UI thread, the update is marshalled and waited for, because IsEnabled
                // and the tooltip belong to the dispatcher thread.
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        _IsControlEnabled = value;

                        IsEnabled = value;

                        // The tooltip is set only when the control is disabled; enabling it again
                        // does not clear the tooltip.
                        if (!Enabled)
                        {
                            SetToolTip();
                        }
                    }));
                }
                else
                {
                    _IsControlEnabled = value;

                    IsEnabled = value;

                    if (!Enabled)
                    {
                        SetToolTip();
                    }
                }
            }
        }

        private string _SelectedRadioBUttton = string.Empty;

        private delegate void SetDataItemCheckedDelegate(bool value);

        private delegate void SetRadioButtonCheckedDelegate(bool value);

        private delegate void SetDPIRadioButtonCheckedDelegate(bool value);

        private delegate void SetDataItemEnabledDelegate(bool value);

        private delegate bool SetDataItemIsCheckedDelegate();

        private delegate void SetToolTipDelegate();

        bool defaultValue = false;

        /// <summary>
        /// Gets or sets a value indicating whether [default value].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [default value]; otherwise, <c>false</c>.
        /// </value>
        public bool DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        /// <summary>
        /// Gets or sets the selected radio button.
        /// </summary>
        /// <value>
        /// The selected radio button.
        /// </value>
        public string SelectedRadioButton
        {
            get { return _SelectedRadioBUttton; }
            set { _SelectedRadioBUttton = value; }
        }

        #endregion Fields

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DPIRadioButton"/> class.
        /// </summary>
        public DPIRadioButton()
        {
            InitializeComponent();

            radiobutton.PreviewMouseMove += new MouseEventHandler(OnRadiobuttonPreviewMouseMove);
            radiobutton.Checked += new RoutedEventHandler(OnRadioButtonChecked);
            radiobutton.Unchecked += new RoutedEventHandler(OnRadioButtonUnchecked);

        }

        #endregion //Constructor

        #region Interface Implementation

        /// <summary>
        /// Called when [culture changed].
        /// </summary>
        /// <param name="culture">The culture.</param>
        public override void OnCultureChanged(string culture)
        {
            base.OnCultureChanged(culture);

            radiobutton.Content = Device.ResourceProvider.GetString(Definition.Label);
        }

        /// <summary>
        /// Initializes the Properties and Events.
        /// </summary>
        public override void Initialize()
        {
            // Returning early when no data item exists leaves the control unlabeled and without a
            // language-change subscription.
            DataItem = Controller.GetOrCreateBindableDataItem(Definition.DataItem);
            if (DataItem == null) return;
            

            DataContext = DataItem;

            RadioButtonDefinition radioDefinition = Definition as RadioButtonDefinition;

            // Both controls need a RadioButtonDefinition; any other definition type stops
            // initialization after only the data context is set.
            if (radioDefinition == null) return;

            radiobutton.Name = Definition.Name;
            radiobutton.Content = Device.ResourceProvider.GetString(Definition.Label);

            // IsDefault checks the button at load, which raises Checked and so runs OnDataChanged.
            if (Definition.IsDefault)
            {
                radiobutton.IsChecked = true;
            }

            if (Definition.Width != -1)
            {
                Width = Definition.Width;
            }

            radiobutton.GroupName = radioDefinition.GroupName;

            if (!string.IsNullOrWhiteSpace(radioDefinition.Margin))
            {
                string[] margin = radioDefinition.Margin.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                Margin = new Thickness(Convert.ToDouble(margin[0]), Convert.ToDouble(margin[1]), Convert.ToDouble(margin[2]), Convert.ToDouble(margin[3]));
            }

            // This branch runs only when Visible is true, so a definition with Visible false
            // leaves the button's current visibility unchanged.
            if (Definition.Visible)
            {
                radiobutton.Visibility = Definition.Visible ? Visibility.Visible : Visibility.Collapsed;
            }

            if (Definition.Enabled)
            {
                IsEnabled = Definition.Enabled;
                radiobutton.IsEnabled = Definition.Enabled;
                IsEnabled = Definition.Enabled;
            }

            // Disabled definitions show the localized ToolTip text; a definition disabled through
            // Definition.Enabled is not turned off here.
            if (!Definition.Enabled)
                if (radioDefinition != null && radioDefinition.ToolTip != null && !string.IsNullOrWhiteSpace(radioDefinition.ToolTip))
                {
                    ToolTip = Device.ResourceProvider.GetString(radioDefinition.ToolTip);
                }

            if (!string.IsNullOrWhiteSpace(Definition.IncludeIf))
            {
                // A feature-set mismatch disables the control even when the definition enables it.
                if (!Device.IsFeatureSetMatch(Definition.IncludeIf))
                {
                    IsEnabled = false;
                    radiobutton.IsEnabled = false;
                    if (radioDefinition != null && radioDefinition.ToolTip != null && !string.IsNullOrWhiteSpace(radioDefinition.ToolTip))
                    {
                        ToolTip = Device.ResourceProvider.GetString(radioDefinition.ToolTip);
                    }
                }
            }

            // Subscribed at the end, after the label is set, and never removed in Dispose.
            Device.ResourceProvider.LanguageChanged += OnCultureChanged;
        }

        /// <summary>
        /// Called when [data changed].
        /// </summary>
        private void OnDataChanged()
        {
            if (DataItem != null)
            {
                // Throws NullReferenceException if Definition is not a RadioButtonDefinition.
                RadioButtonDefinition rbDefinition = Definition as RadioButtonDefinition;
                // An item is left hot, as a pending user change, only when it is checked, not
                // auto-written and not the default; every other case writes the value and clears
                // IsHot.
                if (!rbDefinition.AutoWrite && (radiobutton.IsChecked == true) && !Definition.IsDefault)
                {
                    DataItem.IsHot = true;
                    DataItem.SetUserValue(radiobutton.IsChecked.Value);
                    DataItem.Checked = radiobutton.IsChecked.Value;
                }
                else
                {
                    // IsChecked.Value throws if the button is ever in the indeterminate (null)
                    // state.
                    DataItem.SetUserValue(radiobutton.IsChecked.Value);
                    DataItem.Checked = radiobutton.IsChecked.Value;
                    DataItem.IsHot = false;
                }

            }
        }

        #endregion //Interface Implementation

        #region Methods

        /// <summary>
        /// Gets the image source.
        /// </summary>
        /// <param name="imageSource">The relative image path.</param>
        /// <returns>The loaded image.</returns>
        private ImageSource GetImageSource(string imageSource)
        {
            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.UriSource = new Uri(imageSource, UriKind.Relative);
            bitmapImage.EndInit();
            return bitmapImage;
        }

        /// <summary>
        /// Sets the Radio Button's Checked Property.
        /// </summary>
        /// <param name="value">if set to <c>true</c> sets radio button enabled.</param>
        public void SetDPIRadioButtonChecked(bool value)
        {
            if (Dispatcher.CheckAccess() == false)
            {
                // The same method is called again on the UI thread, and the caller is blocked
                // until it finishes.
                Dispatcher.Invoke(DispatcherPriority.Normal, new SetDPIRadioButtonCheckedDelegate(SetDPIRadioButtonChecked), value);
            }
            else
            {
                radiobutton.IsChecked = value;
                DataItem.Checked = value;
                DataItem.Value = value;

                // Only checking pushes a user value; unchecking here changes just the Checked and
                // Value fields.
                if (value)
                {
                    OnDataChanged();
                }

              
            }
        }

        /// <summary>
        /// Sets the Data Item Checked Property.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public void SetDataItemChecked(bool value)
        {
            if (Dispatcher.CheckAccess() == false)
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new SetDataItemCheckedDelegate(SetDataItemChecked), value);
            }
            else
            {
                if (value)
                {
                    // Checking marks this button as the default before OnDataChanged runs, so the
                    // write clears IsHot instead of leaving a pending change.
                    Definition.IsDefault = true;
                    OnDataChanged();
                }
                else
                {
                    Definition.IsDefault = false;
                }
                radiobutton.IsChecked = value;
                DataItem.Checked = value;
                DataItem.Value = value;
            }
        }

        /// <summary>
        /// Sets the Radio Button's Checked Property and Also the Definition.IsDefault Property.
        /// </summary>
        /// <param name="value">if set to <c>true</c> sets radio button checked.</param>
        public void RadioButtonChecked(bool value)
        {
            if (Dispatcher.CheckAccess() == false)
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new SetRadioButtonCheckedDelegate(RadioButtonChecked), value);
            }
            else
            {
                if (value == true)
                {
                    Definition.IsDefault = true;
                    radiobutton.IsChecked = true;
                }
                else
                {
                    Definition.IsDefault = false;
                    radiobutton.IsChecked = false;
                }
                
                

                // Unlike SetDPIRadioButtonChecked, this writes no user value, and runs
                // OnDataChanged only through the Checked or Unchecked event the IsChecked change
                // raises.
                DataItem.Checked = value;
                DataItem.Value = value;
            }
        }

        /// <summary>
        /// Gets DataItem checked value.
        /// </summary>
        /// <returns>Does DataItem is checked or not.</returns>
        public bool IsChecked()
        {
            if (Dispatcher.CheckAccess() == false)
            {
                return (bool)Dispatcher.Invoke(DispatcherPriority.Normal, new SetDataItemIsCheckedDelegate(IsChecked));
            }
            else
            {
                // The cast throws if the button is in the indeterminate (null) state.
                return (bool)radiobutton.IsChecked;
            }
        }

        /// <summary>
        /// Sets the Data Item Enabled Property.
        /// </summary>
        /// <param name="value">if set to <c>true</c> enables data item.</param>
        public void SetDataItemEnabled(bool value)
        {
            if (Dispatcher.CheckAccess() == false)
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new SetDataItemEnabledDelegate(SetDataItemEnabled), value);
            }
            else
            {
                radiobutton.IsEnabled = value;
                DataItem.Enabled = value;
            }
        }

        /// <summary>
        /// Sets the radio button's tool tip.
        /// </summary>
        public void SetToolTip()
        {
            if (Dispatcher.CheckAccess() == false)
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new SetToolTipDelegate(SetToolTip));
            }
            else
            {
                if (Definition != null)
                {
                    RadioButtonDefinition radioDefinition = Definition as RadioButtonDefinition;
                    // The check is on ToolTip but the text shown comes from Description, so an
                    // empty Description shows an empty tooltip.
                    if (radioDefinition != null && radioDefinition.ToolTip != null && !string.IsNullOrWhiteSpace(radioDefinition.ToolTip.ToString()))
                    {
                        radiobutton.ToolTip = Device.ResourceProvider.GetString(radioDefinition.Description);
                    }

                }
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// Occurs when  radio button's mouse moved on that radio button
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void OnRadiobuttonPreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Hovering pushes this button's description and label to the shared help area on every
            // mouse move.
            Controller.ShowControlHelp(Controller.ResourceProvider.GetString(Definition.Description));
            Controller.ShowControlLabel(Controller.ResourceProvider.GetString(Definition.Label));
        }

        /// <summary>
        /// Occurs when radio button is unchecked. This Event is generated only when the button's state changes 
        /// from checked to unchecked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OnRadioButtonUnchecked(object sender, RoutedEventArgs e)
        {
            OnDataChanged();
        }

        /// <summary>
        /// Occurs when radio button is checked. This Event is generated only when the button's state changes 
        /// from unchecked to checked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OnRadioButtonChecked(object sender, RoutedEventArgs e)
        {
            OnDataChanged();
        }

        /// <summary>
        /// Dispatcher's Method for Property Changed in DataItem
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnDataItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                if (DataItem.Value != null)
                {                 
                    // A Value that cannot be converted to bool throws here; the conversion runs on
                    // the raising thread before the UI update is marshalled.
                    DataItem.Checked =  Convert.ToBoolean(DataItem.Value);
                
                    if (Dispatcher.CheckAccess() == false)
                    {
                        Dispatcher.Invoke(new Action(() =>
                        {
                            radiobutton.IsChecked = DataItem.Checked;
                        }));
                    }
                    else
                    {
                        radiobutton.IsChecked = DataItem.Checked;
                    }
                }
            }
        }

        private void OnImageMouseUp(object sender, MouseButtonEventArgs e)
        {
            SetDPIRadioButtonChecked(true);
        }
        #endregion //Events

        #region Disposable
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposable">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposable)
        {

            if (disposable)
            {
                // Nothing here removes the LanguageChanged subscription or any DataItem handler.
                radiobutton.PreviewMouseMove -= OnRadiobuttonPreviewMouseMove;
                radiobutton.Checked -= OnRadioButtonChecked;
                radiobutton.Unchecked -= OnRadioButtonUnchecked;
            }

            base.Dispose(disposable);
        }
        #endregion //Disposable
    }
}

/*
 * Hosts a date picker named Date that edits a date data item and marks the item hot when the user
 * changes it. Initialize reads the Definition to pick a layout style, background, width and
 * tooltip. It places the picker in the grid through ApplyControlState and subscribes to the data
 * item's PropertyChanged. Keystrokes and typed text set DataItem.IsHot through OnDataChanged, and
 * a newly selected date is written back to the item. When the item reports IsHot turning false,
 * the picker is repainted white on the UI thread.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
#pragma warning disable 1591
namespace SOLRELIO.Controls
{
    /// <summary>
    /// Interaction logic for DateControl.xaml
    /// </summary>
    public partial class DateControl : DataControl
    {
        /// <summary>
        /// Set by Date_KeyDown: true only when the key just pressed is a Ctrl key, and reset to
        /// false by any other key press.
        /// </summary>
        private bool _isCtrlKeyDown;
        public bool IsControlKeyDown
        {
            get { return _isCtrlKeyDown; }
            set { _isCtrlKeyDown = value; }
        }
        public DateControl() { InitializeComponent(); }
        public override bool Enabled
        {
            get { return Date.IsEnabled; }
            set
            {
                // The setter may be called from a non-UI thread, so Dispatcher.Invoke runs the
                // assignment synchronously on the control's thread, since WPF elements may only be
                // changed there.
                if (!Dispatcher.CheckAccess() == true)
                {
                    Dispatcher.Invoke((Action)(() => Date.IsEnabled = value));
                }
                else
                {
                    Date.IsEnabled = value;
                }
            }
        }
        #region Method

        /// <summary>
        /// Builds a definition of the type that matches the current layout style, then copies name,
        /// label, enabled and visible state into it. Only the three styles below create an object,
        /// so ControlType must hold one of them before the common assignments run.
        /// </summary>
        public override SOLRELIO.Common.ControlDefinition CreateControlDefinition()
        {
            SOLRELIO.Common.ControlDefinition controlDefinition = null;

            switch (ControlType)
            {
                case ControlStyle.Line:
                    controlDefinition = new SOLRELIO.Common.LineDateDefinition() as SOLRELIO.Common.ControlDefinition;
                    break;
                case ControlStyle.Wave:
                    controlDefinition = new SOLRELIO.Common.WaveDateDefinition() as SOLRELIO.Common.ControlDefinition;
                    break;
                case ControlStyle.Plain:
                    controlDefinition = new SOLRELIO.Common.DateDefinition() as SOLRELIO.Common.ControlDefinition;
                    break;
            }

            controlDefinition.Name = ControlName;
            controlDefinition.Label = ControlLabel;
            controlDefinition.Enabled = Enabled;
            controlDefinition.Visible = Visible;            

            return controlDefinition;
        }

        /// <summary>
        /// Called at the end of Initialize, after ControlType has been derived from the definition,
        /// so grid placement follows the definition type. Any other style leaves the placement as
        /// the XAML set it.
        /// </summary>
        protected override void ApplyControlState()
        {
            switch (ControlType)
            {
                case ControlStyle.Line:
                    SetLineStyle();
                    break;
                case ControlStyle.Wave:
                    SetWaveStyle();
                    break;
                case ControlStyle.Plain:
                    SetPlainStyle();
                    break;
            }

        }

        public override void Initialize()
        {
            base.Initialize();

            InitializeConverter();

            // ControlType follows the concrete definition type; a definition of none of these
            // types leaves ControlType unchanged.
            if (Definition is SOLRELIO.Common.WaveDateDefinition)
            {
                ControlType = ControlStyle.Wave;
            }
            else if (Definition is SOLRELIO.Common.LineDateDefinition)
            {
                ControlType = ControlStyle.Line;
            }
            else if (Definition is SOLRELIO.Common.DateDefinition)
            {
                ControlType = ControlStyle.Plain;
            }

            // Background is a brush string parsed by BrushConverter; a value it cannot parse makes
            // ConvertFrom throw, and nothing here catches it.
            if (!String.IsNullOrEmpty(Definition.Background))
            {
                BrushConverter bc = new BrushConverter();
                Brush br = (Brush)bc.ConvertFrom(Definition.Background);
                Date.Background = br;
            }

            // A width of -1 means no width is given, so the picker keeps its layout width.
            if (!(Definition.Width == -1))
            {
                Date.Width = Definition.Width;
            }

            // Description is a resource key, and its localized text becomes the tooltip and is
            // also passed to ShowControlHelp.
            if (!string.IsNullOrEmpty(Definition.Description))
            {
                Date.ToolTip = Controller.ResourceProvider.GetString(Definition.Description);
                Controller.ShowControlHelp(Controller.ResourceProvider.GetString(Definition.Description));
            }

            ApplyControlState();

            DataContext = this;

            if (DataItem != null)
            {
                DataItem.PropertyChanged += new PropertyChangedEventHandler(DataItem_PropertyChanged);
            }
        }

        /// <summary>
        /// The data item can raise PropertyChanged on any thread, so Invoke runs the handler on the
        /// UI thread and blocks until it finishes. Errors are logged rather than passed back to the
        /// code that raised the event.
        /// </summary>
        void DataItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                Dispatcher.Invoke(new PropertyChangedEventHandler(ProcessPropertyChanged), sender, e);

            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Assert(false, ex.Message);
                Log.Error("Exception Captured While firing DataItem_PropertyChanged in DateControl", ex);
            }

        }

        private void ProcessPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsHot")
            {
                // Only the change to not hot is handled. TextBox is filled by DatePickerControl
                // while rendering and stays null until the picker has rendered once.
                if (!DataItem.IsHot)
                {
                    Date.Background = Brushes.White;
                    if (Date.TextBox != null)
                    {
                        Date.TextBox.BorderBrush = Brushes.White;
                        Date.TextBox.Background = Brushes.White;
                    }
                }
            }

        }

        /// <summary>
        /// Shared sink for every user-edit signal below; it does nothing before a data item exists.
        /// </summary>
        void OnDataChanged()
        {
            if (DataItem != null)
            {
                DataItem.IsHot = true;
            }
        }

        public override void Close()
        {
            base.Close();
        }

        public override void SetStatus(SOLRELIO.Core.IOStatus status)
        {
            base.SetStatus(status);
        }

        private void SetWaveStyle()
        {
            Grid.SetColumn(Date, 1);
            Grid.SetRow(Date, 2);
        }

        private void SetLineStyle()
        {
            Grid.SetColumn(Date, 2);
            Grid.SetRow(Date, 0);
        }

        private void SetPlainStyle()
        {
            Grid.SetColumn(Date, 0);
            Grid.SetRow(Date, 0);
            Grid.SetColumnSpan(Date, 4);
        }

        #endregion

        private void Date_KeyDown(object sender, KeyEventArgs e)
        {
            System.Diagnostics.Debug.WriteLine(e.Key);
            if (Key.LeftCtrl == e.Key || Key.RightCtrl == e.Key)
            {
                IsControlKeyDown = true;
            }
            else
            {
                IsControlKeyDown = false;
            }
            if (IsControlKeyDown && Key.V == e.Key)
            {
                OnDataChanged();
            }
            // Keyboard.Modifiers must be exactly Control, so Ctrl+Shift+X does not count.
            if (Key.X == e.Key && Keyboard.Modifiers == ModifierKeys.Control)
            {
                OnDataChanged();
            }
            if(e.Key == Key.Back || e.Key == Key.Delete)
            {
                OnDataChanged();
            }
        }

        private void Date_KeyUp(object sender, KeyEventArgs e)
        {
            if (Key.Space == e.Key)
            {
                OnDataChanged();
            }
            if (Key.V == e.Key && IsControlKeyDown)
            {
                OnDataChanged();
            }
            if (Key.X == e.Key && Keyboard.Modifiers == ModifierKeys.Control)
            {
                OnDataChanged();
            }
            if (e.Key == Key.Back || e.Key == Key.Delete)
            {
                OnDataChanged();
            }
        }

        /// <summary>
        /// Preview fires before the typed character reaches the text box, so any typed text marks
        /// the item hot.
        /// </summary>
        private void Date_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            OnDataChanged();
        }

        private void Combo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
             DatePickerControl combo = sender as DatePickerControl;
             DateTime? selDate = combo.SelectedDate;

            //1. If DataItem is NULL, changes are not relected until selection of another screen
            //2. If DataItem is not null, before DataItem is even initialized,DatePicker is firing Selection changed event with 1/12/00.
            //   Because of that Date is getting saved a wrong date - start of time, to avoid this I have included the condition that DataItem.CurrentValue should not be minimum date.


            if (DataItem != null)
            {
                // The cast throws if the data item is not a DateDataItem.
                DateTime currentValue = ((SOLRELIO.Data.DateDataItem)DataItem).GetCurrentDataItem();

                // With a stored date and a different selection, the new date goes through
                // SetUserValue. With no stored date yet (MinValue), the selection only seeds the
                // current value through SetCurrentDataItem. A cleared (null) selection changes
                // nothing, and neither does reselecting the stored date.
                if ((selDate != null) && (currentValue != DateTime.MinValue))
                {
                    if (selDate != currentValue)
                    {
                        DataItem.SetUserValue(selDate);
                    }
                }
                else if (currentValue == DateTime.MinValue && selDate.HasValue)
                {
                    ((SOLRELIO.Data.DateDataItem)DataItem).SetCurrentDataItem(selDate.Value);
                }
            }
        }
    }
}

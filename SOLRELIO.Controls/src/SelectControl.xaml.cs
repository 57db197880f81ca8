/*
 * Wraps a WPF ComboBox that shows and edits an enumeration data item, with its layout driven by a
 * select definition. Initialize applies the definition: enabled state, tooltip, margin, control
 * style, width, default selection and tab order. It also subscribes to the data item's
 * PropertyChanged, and Dispose removes that subscription. A user selection is pushed into the data
 * item and clears its IsHot flag when it matches the device value. The control may then write and
 * refresh through the controller before raising SelectionChanged. Data item notifications, enum
 * refreshes and the public setters are all marshalled onto the control's dispatcher.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

using SOLRELIO.Client;
using SOLRELIO.Common;
using SOLRELIO.Configuration;
using SOLRELIO.Data;

namespace SOLRELIO.Controls
{
    public partial class SelectControl : DataControl
    {
       
        #region members

        /// <summary>
        /// Raised at the end of Combo_SelectionChanged for each non-null selection, after the data
        /// item has been updated and any auto-write has run.
        /// </summary>
        public event SelectionChangedDelegate SelectionChanged;

        /// <summary>
        /// These delegates let the public setters re-invoke themselves on the UI thread through
        /// Dispatcher.Invoke.
        /// </summary>
        private delegate void SetCombotextDelegate(string text);
        private delegate void SetIsEditableDelegate(bool IsEditable);
        private delegate void SetWidthDelegate(int width);

        #endregion members

        #region properties
        public object SelectedItem
        {
            get
            {
                return Combo.SelectedItem;
            }
        }

        /// <summary>
        /// Replaced by a fresh instance every time SetStyleSelector runs.
        /// </summary>
        ComboBoxItemStyleSelector _TempStyleSelector = new ComboBoxItemStyleSelector();
        #endregion properties

        public SelectControl()
            : base()
        {
            InitializeComponent();
            // Starts as Plain. Initialize may switch it to Wave or Line from the definition's
            // class.
            ControlType = ControlStyle.Plain;
        }
        #region helper


        public override void OnCultureChanged(string culture)
        {
            base.OnCultureChanged(culture);
            // Labels are rebuilt so that resource strings resolve in the new culture.
            ApplyLabels();
        }
        /// <summary>
        /// Builds a new selector that holds the current data item and the combo, then assigns it.
        /// DataItem becomes null when the data item is not an EnumDataItem. It is called again from
        /// Initialize, from property changes and on drop-down open.
        /// </summary>
        protected void SetStyleSelector()
        {
            _TempStyleSelector= new ComboBoxItemStyleSelector();
            _TempStyleSelector.DataItem = DataItem as EnumDataItem;
            _TempStyleSelector.Combo = Combo;
            Combo.ItemContainerStyleSelector = _TempStyleSelector;
        }

        #endregion helper

        #region overrides

        /// <summary>
        /// Detaches the data item and combo handlers so they stop reaching this control after
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposable)
        {
            if (disposable)
            {
                
                // Unsusrcribe to property chnaged events of data item
                if (DataItem != null)
                    DataItem.PropertyChanged -= DataItem_PropertyChanged;

                // Combo Box event wireups
                Combo.DropDownOpened -= this.Combo_DropDownOpened;
                Combo.DataContextChanged -= Combo_DataContextChanged;
                Combo.SelectionChanged -= this.Combo_SelectionChanged;

            }

            base.Dispose(disposable);
        }


        /// <summary>
        /// Keeps the configuration element's Name in step with the control's Name.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property.Name == "Name")
            {
                if (Definition != null)
                {
                    ((ConfigurationElement)Definition).Name = e.NewValue as string;
                }
            }
            // A new ControlType re-casts Definition to the matching definition class. The cast
            // uses as, so Definition becomes null when the current definition is of another class.
            if (e.NewValue != null && e.Property.Name == "ControlType")
            {
                if (e.NewValue.ToString() == "Plain")
                {
                    Definition = Definition as SelectDefinition;
                }
                if (e.NewValue.ToString() == "Wave")
                {
                    Definition = Definition as WaveSelectDefinition;
                }
                if (e.NewValue.ToString() == "Line")
                {
                    Definition = Definition as LineSelectDefinition;
                }
            }

        }

        /// <summary>
        /// Maps ControlType to a new Line, Wave or plain select definition. It then copies the
        /// control's name, label, enabled and visible state into it.
        /// </summary>
        public override ControlDefinition CreateControlDefinition()
        {
            ControlDefinition def = null;
            switch(ControlType)
            {
                case ControlStyle.Line:
                    def = new LineSelectDefinition();
                    break;
                case ControlStyle.Wave:
                    def = new WaveSelectDefinition();
                    break;
                case ControlStyle.Plain:
                    def = new SelectDefinition();
                    break;
                
            }

            def.Name = ControlName;
            def.Label = ControlLabel;
            def.Enabled = Enabled;
            def.Visible = Visible;

            return def;
        }

        /// <summary>
        /// Chooses the grid placement of the label and combo for the current ControlType.
        /// </summary>
        protected override void ApplyControlState()
        {
            switch(ControlType)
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

        /// <summary>
        /// Safe to call from any thread. Off the UI thread, Invoke runs this same method on the
        /// dispatcher and blocks until it finishes.
        /// </summary>
        public void SetWidth(int width)
        {
            if (this.Dispatcher.CheckAccess())
            {
                this.Combo.Width = width;
            }
            else
            {
                    this.Dispatcher.Invoke(DispatcherPriority.Normal,
                                              new SetWidthDelegate(SetWidth), width);
             
            }       
        }
        public void Combotext(string  text )
        {
            if (this.Dispatcher.CheckAccess())
            {
                this.Combo.Text = text;
            }
            else
            {
                this.Dispatcher.Invoke(DispatcherPriority.Normal,
                                            new SetCombotextDelegate(Combotext), text);

            }     
        }
        /// <summary>
        /// The editable flag is stored inverted as the combo's IsReadOnly.
        /// </summary>
        public void SetEditable(Boolean IsEditable)
        {
            if (this.Dispatcher.CheckAccess())
            {
                this.Combo.IsReadOnly = !IsEditable;
            }
            else
            {
                this.Dispatcher.Invoke(DispatcherPriority.Normal,
                                              new SetIsEditableDelegate(SetEditable), IsEditable);
            }
        }
                
        /// <summary>
        /// The base class runs first, and the enabled state is applied even when there is no data
        /// item. Without a data item the method returns early: no style selector, subscription,
        /// width or tab order is set.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            Enabled = Definition.Enabled;
            Combo.IsEnabled = Definition.Enabled;
            if (DataItem == null)
                return;

            SetStyleSelector();
      
            if (!string.IsNullOrEmpty(Definition.Description))
            {
                // Description is treated as a resource key. It is used both as the combo tooltip
                // and as the controller's help text.
                Combo.ToolTip = Controller.ResourceProvider.GetString(Definition.Description);
                Controller.ShowControlHelp(Controller.ResourceProvider.GetString(Definition.Description));
            }

            // Subscribe data item proeprty changed
            DataItem.PropertyChanged += DataItem_PropertyChanged;

           
            if(!string.IsNullOrWhiteSpace(Definition.Margin))
            {
                // Margin must hold four comma-separated numbers in the order left, top, right,
                // bottom, for example "4,0,4,0". Fewer parts make the indexing throw.
                string[] margin = Definition.Margin.Split(',');
                this.Margin = new Thickness(Convert.ToDouble(margin[0]), Convert.ToDouble(margin[1]), Convert.ToDouble(margin[2]), Convert.ToDouble(margin[3]));
            }

        
            // ControlType follows the definition's class, tested in the order Wave, Line, then
            // plain select.
            if (Definition is WaveSelectDefinition)
            {
                ControlType = ControlStyle.Wave;
            }
            else if (Definition is LineSelectDefinition)
            {
                ControlType = ControlStyle.Line;
            }
            else if (Definition is SelectDefinition)
            {
                ControlType = ControlStyle.Plain;
            }

          
            // A Width of -1 means none was set. For example, Width 250 gives 250. Width -1 with
            // the Plain style gives 110, and with any other style gives 200.
            if (Definition.Width != -1)
            {
                Combo.Width = (double)Definition.Width;
            }
            else
            {
                Combo.Width = 200;
            }
            if(ControlType ==ControlStyle.Plain && Definition.Width==-1)
            {
                Combo.Width = 110;
            }

            LineSelectDefinition LineSelectinition = Definition as LineSelectDefinition;
            // Line definitions with SetDefaultValue preselect the first item.
            if (LineSelectinition != null && LineSelectinition.SetDefaultValue)
            {
                Combo.SelectedIndex = 0;

            }
            
         
            // Bindings in the control's markup resolve against the control itself.
            DataContext = this;


            // Each control takes the next tab position handed out by the device's control factory.
            Combo.TabIndex = Device.ControlFactory.GetTabOrder();
            Combo.IsTabStop = true;

         
        }

        /// <summary>
        /// When the control definition has no label, the data item definition's label is used. The
        /// text is built as resolved prefix, then delimiter, then resolved label. For example,
        /// prefix key P, delimiter ": " and label key L give "text(P): text(L)".
        /// </summary>
        protected override void ApplyLabels()
        {
            string label = string.IsNullOrEmpty(Definition.Label) ? ((DataItem as DataItem).Definition as ConfigurationElement).Label : Definition.Label;
            string label_text = string.Empty;
            if (!string.IsNullOrWhiteSpace(Definition.PrefixLabel))
            {
                label_text += Device.ResourceProvider.GetString(Definition.PrefixLabel);
                label_text += Definition.Delimiter;
            }
            label_text += Device.ResourceProvider.GetString(label);
            SetLabelText(label_text);
        }

        public override void Close()
        {
            base.Close();
        }
        #endregion overrides

        #region layout calculation
        /// <summary>
        /// Wave layout places the label in row 0 across two columns, with a width of 180, and the
        /// combo below it in row 2, column 1.
        /// </summary>
        private void SetWaveStyle()
        {
            Label.Width = 180;
            Label.Margin = new Thickness(4, 0, 0, 0);
            Grid.SetColumn(Label, 1);
            Grid.SetRow(Label, 0);
            Grid.SetColumnSpan(Label, 2);
            Grid.SetColumn(Combo, 1);
            Grid.SetRow(Combo, 2);
        }

        /// <summary>
        /// Line layout puts the label in column 0 and the combo in column 2 of the same row.
        /// </summary>
        private void SetLineStyle()
        {
            Grid.SetColumn(Label, 0);
            Grid.SetRow(Label, 0);
            Grid.SetColumn(Combo, 2);
            Grid.SetRow(Combo, 0);
        }

        /// <summary>
        /// Plain layout hides the label and lets the combo span three columns from column 1.
        /// </summary>
        private void SetPlainStyle()
        {
            Label.Visibility = Visibility.Collapsed;
            Grid.SetColumn(Combo, 1);
            Grid.SetRow(Combo, 0);
            Grid.SetColumnSpan(Combo, 3);
            Grid.SetRow(Combo, 0);
            
        }
        #endregion layout calculation
        #region event handling

        // For property updates in INotifyPropertyChanged
        private void ProcessPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Runs on the UI thread. If nothing is selected and the definition is a default box,
            // the first item is selected and IsHot is cleared.
            DataItem d = sender as DataItem;

            if (d == null || Definition == null)
                return;

            // Handle default selection box
            if (Combo.SelectedIndex < 0 && Definition.IsDefault)
            {
                Combo.SelectedIndex = 0;
                d.IsHot = false;
            }

            // Enumeration and Value changes stop here, and Visible is mirrored onto the control.
            // Every other property rebuilds the style selector.
            switch (e.PropertyName)
            {
                case "Enumeration":
                case "Value":
                    return;
                case "Visible":
                    Visible = d.Visible;
                    return;
            }
            SetStyleSelector();
        }

        private void DataItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Invoke is synchronous, so the raising thread waits until the combo has been
                // updated.
                this.Dispatcher.Invoke(new PropertyChangedEventHandler(ProcessPropertyChanged), sender, e);
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("Exception Captured", ex);
            }
        }

        /// <summary>
        /// Ignores events with no combo or an empty selection.
        /// </summary>
        private void Combo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo == null || combo.SelectedItem == null)
                return;
            EnumItem EI = ((ComboBox)sender).SelectedItem as EnumItem;
           
            #region Define action to be taken when selection is changed
            if (DataItem != null)
            {

                EnumItem T_EI = ((EnumDataItem)DataItem).GetCurrentDataItem();
            
                // Compares against the data item's current enum item, so the value is only set
                // when the selection actually differs.
                if (EI != null && EI != T_EI       )
                {
                    DataItem.SetUserValue(EI);
                }
                // A selection whose value text equals the device value's text clears the pending
                // IsHot flag.
                if (EI != null && DataItem.DeviceValue!=null && DataItem.DeviceValue.ToString().Equals(EI.Value.ToString()) && DataItem.IsHot)
                {
                    DataItem.IsHot = false;
                }


            }

            if (DataItem != null && !DataItem.IsHot)
            {
                // Mark dynamic items so that their dependent data is refreshed
                if (Definition.IsDynamic)
                {
                    DataItem.IsDynamicData = true;
                }

            }
            #endregion
            // Re-highlights the item that matches the device value after the selection change.
            UpdateComboItems();

            // Auto-write logic
            if(Definition!= null &&  Definition.AutoWrite )
            {
                Controller.WriteItem(DataItem);
                try
                {
                   
                    Controller.RefreshAsync();

                }
                catch (Exception ex)
                {
                    Debug.Assert(false, ex.Message);
                    Log.Error("Exception Captured", ex);
                }
            }
            if (SelectionChanged != null)
            {
                SelectionChanged(sender, e);
            }


        }
        /// <summary>
        /// Re-render the enumeration values for this data item.
        /// This may be necessary because, the returned values depend on its state
        /// This cannot be handled as a binding becasue, WPF binding doesnot provide mechamism to pass in parameters
        /// to Value property
        /// </summary>
        public void RefereshEnumItems()
        {
            // Runs synchronously on the dispatcher. It clears and rebuilds the enumeration, then
            // sets the manual value to the first item's value, so the rebuilt enumeration must
            // hold at least one item.
            this.Dispatcher.Invoke((Action)(() =>
        {
            EnumDataItem D = DataItem as EnumDataItem;
            
            if (D != null)
            {
                D.RemoveAllEnumItems();
                D.RefreshEnumItems();
                D.SetManualValue((object)(D.Enumeration.ElementAt<EnumItem>(0)).Value, false);
            }
       
        }));
        }

        // Highlight the item that matches the current value of the device
        protected void UpdateComboItems()
        {
            try
            {
                string text;
                ComboBoxItem selectedItemContainer;

               // Items must be EnumItem instances. Items whose container has not been generated
               // yet are skipped.
               foreach (EnumItem item in Combo.Items)
                {
                    text = item.Name;
                    selectedItemContainer = Combo.ItemContainerGenerator.ContainerFromItem(item) as ComboBoxItem;

                    if (selectedItemContainer != null)
                    {
                        if (DataItem.DeviceValue != null)
                        {
                            // Boolean matching accepts both word and number forms. For example, a
                            // device value "1" or "True" gives bVal "true" and iVal 1, so items
                            // whose value is "true" or "1" are painted. Any other device value
                            // matches "false" or "0".
                            if (DataItem.Definition.DataType.ToLower() == "bool" || DataItem.DeviceValue.ToString().ToLower() == "true" || DataItem.DeviceValue.ToString().ToLower() == "false")
                            {
                                string bVal = "false";
                                short iVal = 0;
                                if (DataItem.DeviceValue.ToString().ToLower() == "1" || DataItem.DeviceValue.ToString().ToLower() == "true")
                                {
                                    bVal = "true";
                                    iVal = 1;
                                }

                                if (item.Value.ToString().ToLower() == bVal.ToLower() || item.Value.ToString().ToLower() == iVal.ToString().ToLower())
                                {
                                    // Only matching containers are painted white; the others keep
                                    // whatever background they already have.
                                    selectedItemContainer.Background = new SolidColorBrush(Colors.White);
                                }
                            }
                            else
                            {
                                if (item.Value.ToString() == DataItem.DeviceValue.ToString())
                                {
                                    selectedItemContainer.Background = new SolidColorBrush(Colors.White);
                                }

                            }
                        }

                    }
                }


            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("failed to Update ComboBox", ex);
            }
        }

        // For editable enumerations update the number of items with current text value
        private void UpdateComboItemSource()
        {
            try {
                // Skips everything until a device value exists. Typed text that differs from the
                // device value, after trimming both, marks the item as hot.
                if (DataItem.DeviceValue == null)
                {
                    return;
                }
                string editText = Combo.Text;
                if (DataItem.DeviceValue.ToString().Trim() == Combo.Text.Trim())
                {
                    DataItem.IsHot = false;
                }
                else
                {
                    DataItem.IsHot = true;
                }
                Combo.ForceCursor = true;

                EnumDataItem D = DataItem as EnumDataItem;
                if (D != null)
                {
                    // Stores the typed text in the data item. The item source is then rebuilt with
                    // only the visible enum items, and the typed text is put back.
                    D.SetDataItemValue(editText);
                    Combo.ItemsSource = D.Enumeration.Where(EI => EI.EnumItemDefinition.Visible == true).ToList();
                    Combo.Text = editText;
                    Combo.ForceCursor = true; ;
                }
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("Failed to Update Combox Item source in EditableSelectControl", ex);
            }
            
        }

        // For lazy calculation of all values that are idle
        private void Combo_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Re-applies the device-value highlight whenever the combo's data context changes.
            UpdateComboItems();
        }

        // For lazy calculation of all values that are idle
        private void Combo_DropDownOpened(object sender, EventArgs e)
        {
            // For items that are neither hot nor device items, the current Value is copied into
            // DeviceValue and the style selector is rebuilt. Highlighting then follows. Editable
            // definitions also get their item source rebuilt from the typed text.
            if (DataItem != null)
            {
                if(!DataItem.IsHot  && !DataItem.IsDeviceItem)
                {
                    DataItem.DeviceValue = DataItem.Value;
                    SetStyleSelector();
                }
                UpdateComboItems();
                if (DataItem.Definition.IsEditable)
                {
                  UpdateComboItemSource();
                    
                }

            }

        }
        #endregion event handling
    }
    #region Combobox
    /// <summary>
    /// Holds the styles and the data item and combo references for combo item containers.
    /// SelectControl fills DataItem and Combo through SetStyleSelector.
    /// </summary>
    public class ComboBoxItemStyleSelector : StyleSelector
    {
        // Get or set Default style, which will be alwaysx applied at thte top
        private Style _DefaultStyle;
        public Style DefaultStyle
        {
            get { return _DefaultStyle; }
            set { _DefaultStyle = value; ; }
        }
        // Style that highlights the hot items in enumeration
        private Style _HotItemStyle;
        private Style HotItemStyle
        {
            get { return _HotItemStyle; }
            set { _HotItemStyle = value; }
        }
        // Style that highlights thte item that represents the stae of the controller
        private Style _CurrentDeviceItemStyle;
        private Style CurrentDeviceItemStyle
        {
            get { return _CurrentDeviceItemStyle; }
            set { _CurrentDeviceItemStyle = value; }
        }
        // Get or set parent data item.
        // This is required to know the state of the data item that is bound to the combo
        private EnumDataItem _DataItem = null;
        public EnumDataItem DataItem
        {
            get { return _DataItem; }
            set { _DataItem = value; }
        }
        // Get or set the reference to the combo box
        private ComboBox _Combo = null;
        public ComboBox Combo
        {
            get { return _Combo; }
            set { _Combo = value; }
        }
    }
    #endregion Combobox


}

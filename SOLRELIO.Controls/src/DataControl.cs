/*
 * Binds a control to a named data item fetched from the Controller and keeps the bindable
 * properties Text, Status, Enabled, Visible, UnitText and LabelText in step with it. Initialize
 * resolves the main item, then the label, then an optional unit item and label item, each taken
 * from the control's Definition. Property-change events from the main item are handled on the UI
 * dispatcher and routed to the matching setter, and value changes are turned into text through a
 * formatter chosen from the control's or the item's definition. Dispose detaches every
 * subscription before disposing the items.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

using SOLRELIO.Core;
using SOLRELIO.Data;
using SOLRELIO.Configuration;
using SOLRELIO.Common;
using SOLRELIO.Localization;

namespace SOLRELIO.Controls
{
    public class DataControl : Control
    {
        #region Unit

        private String _UnitText;
        /// <summary>
        /// Set by SetUnitText, and through it by the unit item handler, SetUnitLabel and
        /// SetUnitDataItem; the setter raises a notification so bindings refresh.
        /// </summary>
        public String UnitText 
        {
            get{ return _UnitText; }
             protected set
             {
                 _UnitText = value;
                 OnPropertyChanged("UnitText");
             }
        }

        private DataItem _UnitDataItem;
        public DataItem UnitDataItem
        {
            get { return _UnitDataItem; }
             protected set
             {
                 _UnitDataItem = value;
                 OnPropertyChanged("UnitDataItem");
             }
        }

        /// <summary>
        /// Reacts only to "Value" changes of the unit item. Non-blank Text goes through the unit
        /// formatter when GetUnitFormatter returns one, otherwise it is used raw; blank Text clears
        /// the unit.
        /// </summary>
        private void _UnitDataItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            String formattedString = string.Empty;
            if (e.PropertyName == "Value")
            {
                DataItem unitDataItem = sender as DataItem;
                if (unitDataItem != null)
                {
                    IValueFormatter formatter = GetUnitFormatter();
                    if (formatter != null && !string.IsNullOrWhiteSpace(unitDataItem.Text))
                    {
                        formattedString = formatter.Format(unitDataItem.Text, string.Empty);
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(unitDataItem.Text))
                        {
                            formattedString = unitDataItem.Text;
                        }
                        else
                        {
                            formattedString = string.Empty;
                        }
                    }
                    SetUnitText(formattedString);
                }
            }
        }

        /// <summary>
        /// Sets the unit with the text
        /// </summary>
        /// <param name="text">text will be set as unit</param>
        public void SetUnitText(String text)
        {
            UnitText = text;
        }

        /// <summary>
        /// Sets the unit by using the label
        /// </summary>
        /// <param name="stringLabel">lable/id will be used for getting the unit</param>
        public void SetUnitLabel(String stringLabel)
        {
            // The label is treated as a resource key, and the resolved string is used as the unit
            // as-is.
            SetUnitText(Controller.ResourceProvider.GetString(stringLabel));
        }

        /// <summary>
        /// Set the unit by getting the corresponding data item
        /// </summary>
        /// <param name="unitName">name of the data item</param>
        public void SetUnitDataItem(String unitName)
        {
            // The old unit item is detached before the reference is replaced, so a previous item
            // no longer updates this control's unit after a switch.
            if (_UnitDataItem != null)
            {
                try
                {
                    _UnitDataItem.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_UnitDataItem_PropertyChanged);
                }
                catch (Exception ex)
                {
                    Debug.Assert(false, ex.Message);
                    Log.Error("Exception Captured", ex);
                }
            }
            UnitDataItem = Controller.GetOrCreateBindableDataItem(unitName);

            if (_UnitDataItem != null)
            {
                _UnitDataItem.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_UnitDataItem_PropertyChanged);
                // The initial unit is the item's raw Text, not formatted; if Value is still null,
                // UnitText keeps its previous value until the first "Value" change arrives.
                if (_UnitDataItem.Value != null)
                {
                    SetUnitText(_UnitDataItem.Text);
                }
            }
            else
            {
                // A name that yields no item clears the unit instead of leaving stale text.
                SetUnitText(string.Empty);
            }
        }
        /// <summary>
        /// All sub classes will call this as the Controller is assumed to have been set by then.
        /// </summary>
        protected void InitializeConverter()
        {
            // The converter copies the current DataItem and Controller references, so it has to
            // run after SetDataItem; if called earlier it keeps whatever DataItem was set at that
            // moment. The "as" cast leaves the field null when the resource has a different type.
            TextConveter = this.FindResource("TextConveter") as DataValueConveter;
            if (TextConveter != null)
            {
                TextConveter.Control = this;
                TextConveter.DataItem = DataItem;
                TextConveter.Controller = Controller;
                TextConveter.Initialize();
            }
        }
        /// <summary>
        /// Set by InitializeConverter; null until then, or when the resource is not a
        /// DataValueConveter.
        /// </summary>
        protected DataValueConveter TextConveter;
        #endregion

        #region DataItem

        private DataItem _DataItem;
        /// <summary>
        /// Replaced only through SetDataItem, which also moves the PropertyChanged subscription.
        /// </summary>
        public DataItem DataItem
        {
            get { return _DataItem; }
            protected set
            {
                _DataItem = value;
                OnPropertyChanged("DataItem");
            }
        }

        private String _Text;
        /// <summary>
        /// Holds the formatted value written by UpdateText; public so callers or bindings can set
        /// it directly.
        /// </summary>
        public String Text
        {
            get { return _Text; }
            set
            {
                _Text = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Runs after every property change of the data item, whatever its name, once the built-in
        /// handling for Status, Enabled, Visible and Value is done.
        /// </summary>
        protected virtual void DataItemHasChanged()
        {
            //Sub classes can override this.
        }
        /// <summary>
        /// Sets the data item using the data item name received from the controller
        /// </summary>
        /// <param name="dataItemName">data item name</param>
        public void SetDataItem(String dataItemName)
        {
            // Detaching first means a control whose item is replaced stops reacting to the old
            // item.
            if (DataItem != null)
            {
                DataItem.PropertyChanged -= DataItem_PropertyChanged;
            }
            // With no Controller nothing is fetched, so the previous reference remains in
            // DataItem.
            if (Controller != null)
            {
                DataItem = Controller.GetOrCreateBindableDataItem(dataItemName);
                if (DataItem != null)
                    DataItem.PropertyChanged += DataItem_PropertyChanged;
            }
        }

        private void DataItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Events may be raised from any thread; Invoke is synchronous, so the raising thread
            // waits until the UI thread has processed the change.
            if (this.Dispatcher.CheckAccess())
            {
                ProcessPropertyChanged(sender,e);
            }
            else
            {
                this.Dispatcher.Invoke(new PropertyChangedEventHandler(ProcessPropertyChanged), new object[] { sender, e });
            }
        }
        /// <summary>
        ///  Helper function for deciding the text to be dispalyed on the UI if it uses a generic data item
        /// </summary>
        protected void UpdateText()
        {
            try
            {
                IValueFormatter formatter = GetFormatter();
                String formatString = GetFormatString();

                // The formatter is used only for a non-null value; a null value or a missing item
                // yields an empty string instead of formatter output.
                if (formatter != null && DataItem != null && DataItem.Value != null)
                {
                    Text = formatter.Format(DataItem.Value, formatString);
                }
                else
                {
                    // Without a formatter the value's own ToString is shown.
                    Text = (DataItem != null && DataItem.Value != null) ? DataItem.Value.ToString() : String.Empty;
                }
            }
            catch (Exception e)
            {
                // On a formatting exception Text keeps its previous value and the error is logged.
                Debug.Assert(false, e.Message);
                Log.Error("Exception Captured", e);
            }
        }

        private void ProcessPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DataItem dataItem = sender as DataItem;
            if (dataItem == null) return;

            // The checks are independent ifs, one per property name; only one matches a given
            // event.
            if (e.PropertyName == "Status")
            {
                SetStatus(dataItem.Status);
            }
            if (e.PropertyName == "Enabled")
            {
                Enabled = dataItem.Enabled;
            }
            if (e.PropertyName == "Visible")
            {
                Visible = dataItem.Visible;
            }
            if (e.PropertyName == "Value")
            {
                UpdateText();
            }
            DataItemHasChanged();

        }
        /// <summary>
        /// if the format string is set in the definition then that is used otherwise the one of the data item is used.
        /// </summary>
        /// <returns></returns>
        public virtual String GetFormatString()
        {
            // The control's own format string wins over the item's; if neither is set the empty
            // string is returned and passed to the formatter.
            String formatString = String.Empty;
            if (Definition != null && !String.IsNullOrWhiteSpace(Definition.FormatString))
            {
                formatString = Definition.FormatString;
            }
            else if (DataItem != null && DataItem.Definition != null && !String.IsNullOrWhiteSpace(DataItem.Definition.FormatString))
            {
                formatString = DataItem.Definition.FormatString;
            }
            return formatString;
        }

        /// <summary>
        /// Returns a formatter only when the definition's "Unit" property names a variable whose
        /// Formatter is exactly "UnitFormatter"; in every other case it returns null and the unit
        /// handler falls back to raw text.
        /// </summary>
        public virtual IValueFormatter GetUnitFormatter()
        {
            String formatterType = String.Empty;

            if (Definition != null)
            {
                PropertyDefinition unit = DataItem.Definition.GetElement("Unit") as PropertyDefinition;
                if (unit != null && unit.Value != null)
                {
                    VariableDefinition varDef = Device.GetVariableDefinition(unit.Value);
                    if (varDef != null && varDef.Formatter != null && varDef.Formatter == "UnitFormatter")
                    {
                        formatterType = varDef.Formatter;
                        return Controller.Device.GetFormatter(formatterType);
                    }

                }
            }
            return null;
        }

        /// <summary>
        /// if the formatter is defined in the definition then that is used otherwise the default is used.
        /// </summary>
        /// <returns></returns>
        public virtual IValueFormatter GetFormatter()
        {
            // Lookup order: control formatter, item formatter, item DataType, then "Generic". For
            // example, with both formatter fields blank and an item DataType of "Float", the
            // device is asked for the "Float" formatter.
            String formatterType = String.Empty;

            if (Definition != null && !String.IsNullOrWhiteSpace(Definition.Formatter))
            {
                formatterType = Definition.Formatter;
            }
            else if (DataItem != null && DataItem.Definition != null && !String.IsNullOrWhiteSpace(DataItem.Definition.Formatter))
            {
                formatterType = DataItem.Definition.Formatter;
            }
            else if (DataItem != null && DataItem.Definition != null && !String.IsNullOrWhiteSpace(DataItem.Definition.DataType))
            {
                formatterType = DataItem.Definition.DataType;
            }
            else
            {
                formatterType = "Generic";
                // Reaching "Generic" means no definition supplied a formatter, which the assert
                // flags in debug builds.
                Debug.Assert(false);
            }
            // Null is returned when no Controller or Device is available, and UpdateText then
            // shows the value's ToString.
            return Controller != null && Controller.Device != null ? Controller.Device.GetFormatter(formatterType) : null;
        }
        #endregion

        #region Status

        private IOStatus _Status;
        public IOStatus Status
        {
            get { return _Status; }
            protected set
            {
                _Status = value;
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Virtual so subclasses can react to status changes; ProcessPropertyChanged calls it on
        /// every "Status" change.
        /// </summary>
        public virtual void SetStatus(IOStatus status)
        {
            Status = status;
        }
        #endregion

        #region Label

        private string _LabelText;
        public string LabelText
        {
            get
            {
                return _LabelText;
            }
            set
            {
                _LabelText = value;
                OnPropertyChanged("LabelText");
            }
        }
        protected virtual void ApplyLabels()
        {
            // When the definition has no label, LabelText is left unchanged.
            if (!string.IsNullOrEmpty(Definition.Label))
            {
                String labelID = !string.IsNullOrEmpty(Definition.Label) ? Definition.Label : DataItem.Definition.Label;
                // The label is resolved through the device's resource provider, not the
                // Controller's as in SetUnitLabel.
                LabelText = Device.ResourceProvider.GetString(labelID);
            }
        }

        public virtual void SetLabel(String Label)
        {
            // The argument is a resource key; SetLabelText takes literal text.
            LabelText = Device.ResourceProvider.GetString(Label);
        }

        /// <summary>
        /// Sets the label with the text
        /// </summary>
        /// <param name="text">text will be set</param>
        public void SetLabelText(String text)
        {
            LabelText = text;
        }



        protected DataItem _LabelDataItem;
        public DataItem LabelDataItem
        {
            get { return _LabelDataItem; }
            // Moves the PropertyChanged subscription from the old item to the new one; assigning
            // null simply detaches.
            set 
            {
                if (_LabelDataItem != null)
                {
                    _LabelDataItem.PropertyChanged -= _LabelDataItem_PropertyChanged;
                }
                _LabelDataItem = value;
                if (_LabelDataItem != null)
                {
                    _LabelDataItem.PropertyChanged += _LabelDataItem_PropertyChanged;
                }
          
            }
        }

        private void _LabelDataItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                DataItem dataItem = sender as DataItem;
                if (dataItem != null)
                {
                    // The label item drives LabelText only on "Value" changes, using its Text.
                    LabelText = dataItem.Text;
                }
            }
        }

        public void SetLabelDataItem(string labelItemName)
        {
            // Setting the item does not change LabelText right away; the current label stays until
            // the item's next "Value" change.
            LabelDataItem = Controller.GetOrCreateBindableDataItem(labelItemName);
        }

        #endregion

        #region public functions

        /// <summary>
        /// Order matters: the data item must be set before labels and units, because the unit falls
        /// back to DataItem.Definition.Unit.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            SetDataItem(Definition.DataItem);
            ApplyLabels();
            if (Definition.ShowUnit == true)
            {
                try
                {
                    // An explicit UnitItem wins; otherwise the unit named in the data item's
                    // definition is used, and empty when there is no data item.
                    String unit = !string.IsNullOrEmpty(Definition.UnitItem) ?
                                         Definition.UnitItem : 
                                         DataItem != null ? DataItem.Definition.Unit : string.Empty;

                    if (!string.IsNullOrEmpty(unit))
                    {
                        SetUnitDataItem(unit);
                    }
                }
                catch (Exception ex)
                {
                    // A failure while resolving the unit is logged with the definition's name and
                    // type and does not stop the label item setup below.
                    Debug.Assert(false, ex.Message);
                    Log.Error("Failed to set Unit in DPIDataControl for the definition" + Definition.Name + "Typeof" + Definition.TypeOf, ex);
                    
                }
            }
            // Attached last, so once its value changes it replaces the label set by ApplyLabels.
            if (!string.IsNullOrEmpty(Definition.LabelItem))
            {
                SetLabelDataItem(Definition.LabelItem);
            }
        }
        #endregion

        #region IDisposable

        protected override void Dispose(bool disposable)
        {
            // Unsubscribing before disposing stops events from reaching a half-disposed control;
            // nulling the fields makes a second Dispose skip these blocks. The fields are cleared
            // directly, so no property notifications are raised here.
            if (disposable)
            {
                if (_UnitDataItem != null)
                {
                    _UnitDataItem.PropertyChanged -= _UnitDataItem_PropertyChanged;
                    _UnitDataItem.Dispose();
                    _UnitDataItem = null;
                }

                if (_DataItem != null)
                {
                    _DataItem.PropertyChanged -= DataItem_PropertyChanged;
                    // The main item is disposed only when it implements IDisposable, while the
                    // unit and label items are disposed directly.
                    IDisposable dataItemDisposable = _DataItem as IDisposable;
                    if (dataItemDisposable != null)
                        dataItemDisposable.Dispose();
                    _DataItem = null;
                }
                if (_LabelDataItem != null)
                {
                    _LabelDataItem.PropertyChanged -= _LabelDataItem_PropertyChanged;
                    _LabelDataItem.Dispose();
                    _LabelDataItem = null;
                }
            }
            // The base class is disposed on both paths, whatever the value of disposable.
            base.Dispose(disposable);
        }
        #endregion

    }

}

/*
 * Holds a label, a unit, a checked flag and a background brush for WPF binding, and keeps Label
 * and Unit in step with two DataItem sources by listening to their PropertyChanged events. When
 * the main DataItem reports a "Value" change, this object raises "Text" through OnPropertyChanged
 * so that bindings re-read it. When the unit or label item reports "Value", the handler copies
 * that item's Text into Unit or Label, and that setter then raises its own change. The unit and
 * label setters detach their handler from the item being replaced before they attach it to the new
 * one.
 */
using System;
using System.Diagnostics;
using System.Windows.Media;
using SOLRELIO.Core;
using SOLRELIO.Data;
#pragma warning disable 1591
namespace SOLRELIO.Controls
{
    /// <summary>
    /// Concrete class to provide data bound properties used by WPF UI elements.
    /// </summary>
    public class ControlDataItem : DPIBase
    {
        /// <summary>
        /// Main source item; its setter attaches a handler that turns "Value" changes into a "Text"
        /// notification.
        /// </summary>
        private DataItem _DataItem = null;
        public DataItem _UnitDataItem = null;
        private DataItem _LabelDataItem = null;

        private string _Label = null;
        private string _Unit = null;
        private bool _Checked = false;
        private Brush _background;
        public DataItem DataItem
        {
            get
            {
                return _DataItem;
            }
            set
            {
                // Assigning subscribes to the new item's PropertyChanged; assigning null
                // subscribes nothing.
                _DataItem = value;
                if (_DataItem != null)
                {
                    _DataItem.PropertyChanged += _DataItem_PropertyChanged;
                }
            }
        }
        public DataItem UnitDataItem
        {
            get
            {
                return _UnitDataItem;
            }
            set
            {
                // Detaching first stops a replaced unit item from pushing its Text into Unit. An
                // exception from the removal is asserted in debug builds and logged, and the
                // assignment still goes ahead.
                if (_UnitDataItem != null)
                {
                    try
                    {
                        _UnitDataItem.PropertyChanged -= _UnitDataItem_PropertyChanged;
                    }
                    catch (Exception e1)
                    {
                        Debug.Assert(false, e1.Message);
                        Log.Error("Exception Captured", e1);
                    }
                }
                _UnitDataItem = value;
                if (_UnitDataItem != null)
                {
                    _UnitDataItem.PropertyChanged += _UnitDataItem_PropertyChanged;
                    // Unit is seeded from Text only when Value is non-null; otherwise Unit keeps
                    // its earlier value until the first "Value" change arrives.
                    if (_UnitDataItem.Value != null)
                    {
                        Unit = _UnitDataItem.Text;
                    }
                }
            }
        }
        public DataItem LabelDataItem
        {
            get
            {
                return _LabelDataItem;
            }
            set
            {
                if (_LabelDataItem != null)
                {
                    try
                    {
                        _LabelDataItem.PropertyChanged -= _LabelDataItem_PropertyChanged;
                    }
                    catch (Exception e1)
                    {
                        Debug.Assert(false, e1.Message);
                        Log.Error("Exception Captured", e1);
                    }
                }
                // Unlike the unit setter, nothing copies Text into Label here, so Label changes
                // only when this item next reports "Value".
                _LabelDataItem = value;
                if (_LabelDataItem != null)
                {
                    _LabelDataItem.PropertyChanged += _LabelDataItem_PropertyChanged;
                }
            }
        }
        public string Label
        {
            get
            {
                return _Label;
            }
            set
            {
                _Label = value;
                // The change is raised on every set, even when the new string equals the old one.
                OnPropertyChanged("Label");
            }
        }
        public string Unit
        {
            get
            {
                return _Unit;
            }
            set
            {
                _Unit = value;
                OnPropertyChanged("Unit");
            }
        }
        public bool Checked
        {
            get
            {
                return _Checked;
            }
            set
            {
                _Checked = value;
                OnPropertyChanged("Checked");
            }
        }

        public Brush background
        {
            get
            {
                return _background;
            }
            set
            {
                _background = value;
                OnPropertyChanged("background");
            }
        }
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ControlDataItem()
        {
            // Running the setters with null leaves all three sources unset and subscribes nothing,
            // and the initial Unit copy is skipped.
            UnitDataItem = null;
            DataItem = null;
            LabelDataItem = null;
        }

        private void _DataItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only "Value" changes count; all other property names are ignored.
            if (e.PropertyName == "Value")
            {
                OnPropertyChanged("Text");
            }
        }
        private void _UnitDataItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                // The sender is cast instead of reading _UnitDataItem, so Text comes from
                // whichever item raised the event; a sender that is not a DataItem is ignored.
                DataItem d = sender as DataItem;
                if (d != null)
                {
                    Unit = d.Text;
                }
            }
        }

        private void _LabelDataItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                DataItem d = sender as DataItem;
                if (d != null)
                {
                    Label = d.Text;
                }
            }
        }
    }
}

using System;
using System.ComponentModel;
using System.Resources;
using System.Diagnostics;
using System.Windows.Controls;
using SOLRELIO.Localization;
using SOLRELIO.Core;
using SOLRELIO.Util;
using SOLRELIO.Common;
using SOLRELIO.Network;
using SOLRELIO.Client;
using System.Windows;

namespace SOLRELIO.Data
{
    /// <summary>
    /// Bindable device variable. It keeps the last known device value apart from the user's edit,
    /// and derives Status from the hot, invalid and dynamic flags.
    /// </summary>
    public abstract class DataItemBase : DPIBase
    {

        #region Public EventHandlers

        /// <summary>
        /// This is used to raise user modification event from the source where UserValue
        /// is modified. This should be used only for user modification event.
        /// </summary>
        public event DataItemEventArgs.DataItemValueChangedEventDelegate UserChangedDataItem
        {
            add
            {
                _UserChangedDataItem += value;
            }
            remove
            {
                _UserChangedDataItem -= value;
            }
        }

        /// <summary>
        /// Raised when the native value is reset - used for Subscriptions
        /// </summary>
        public event DataItemEventArgs.DataItemValueChangedEventDelegate DeviceValueChanged
        {
            add
            {
                _DeviceValueChanged += value;
            }

            remove
            {
                _DeviceValueChanged -= value;
            }
        }

        /// <summary>
        /// Raised when the value item is read
        /// </summary>
        public event DataItemEventArgs.DataItemReadEventDelegate ReadCompleted
        {
            add
            {
                _ReadCompleted += value;
            }

            remove
            {
                _ReadCompleted -= value;
            }
        }

        #endregion

        #region Private and Protected Variables

        /// <summary>
        /// Reference to the current IDevice
        /// </summary>
        protected IDevice _Device;

        /// <summary>
        /// Used when the user changes the data item value. Not beginning edit.
        /// </summary>
        private DataItemEventArgs.DataItemValueChangedEventDelegate _UserChangedDataItem = null;

        /// <summary>
        /// Used when the device value changes
        /// </summary>
        private DataItemEventArgs.DataItemValueChangedEventDelegate _DeviceValueChanged = null;

        /// <summary>
        /// Used when the item has been read
        /// </summary>
        private DataItemEventArgs.DataItemReadEventDelegate _ReadCompleted = null;

        /// <summary>
        /// This is the handle to the the etity with which the device information is stores
        /// </summary>
        protected object _DeviceValue = null;

        /// <summary>
        /// This contains the value which can be modifed by end user
        /// </summary>
        protected object _UserValue = null;

        /// <summary>
        /// This contains the status of the item - Checked / Unchecked
        /// </summary>
        protected bool _IsChecked = false;

        /// <summary>
        /// This contains the status of the data item
        /// </summary>
        private IOStatus _Status = IOStatus.Good;

        /// <summary>
        /// This is to indicate the subscription has changed the data
        /// </summary>
        protected bool _IsHot = false;

        /// <summary>
        /// Flag indicates if the item is visible for the current access
        /// code.
        /// </summary>
        protected bool _IsVisible = true;

        /// <summary>
        /// This is a flag to indicate wether the text, value notification has been
        /// requsted by the user
        /// </summary>
        protected bool _TextChangeNotify = false;


        /// <summary>
        /// User defined label for the Item
        /// </summary>
        private string _label = String.Empty;

        /// <summary>
        /// Used to high light the item
        /// </summary>
        private bool _isHighlight = false;

        protected bool _IsEnabled = true;


        /// <summary>
        /// Dirty data flag - Used to indicate the item has invlaid data
        /// </summary>
        protected bool _IsInvalidData = false;

        /// <summary>
        /// Dynamic result set flag
        /// </summary>
        protected bool _IsDynamicData = false;

        /// <summary>
        /// Provides access to the resourceProvider that was set when this class was instantiated
        /// </summary>
        protected IResourceProvider _ResourceProvider
        {
            get
            {
                // Throws after Dispose, because _Device is set to null there.
                return _Device.ResourceProvider;
            }
        }

        #endregion

        #region Public Members

        public DataItemBase(SOLRELIO.Common.VariableDefinition dataItemDefinition,
                             SOLRELIO.Network.IDevice device,
                             SOLRELIO.Localization.IResourceProvider stringProvider)
        {
            Definition = dataItemDefinition;
            _Device = device;
            // The handler is removed in Dispose. Without that, the resource provider keeps this
            // item alive.
            _Device.ResourceProvider.LanguageChanged += new SOLRELIO.Localization.LanguageChangedDelegate(OnCultureChanged);
        }

        public virtual void OnCultureChanged(string culture)
        {


        }

        protected void OnDeviceValueChanged(object sender, SOLRELIO.Client.DataItemEventArgs e)
        {
            if (_DeviceValueChanged != null)
            {
                _DeviceValueChanged(this, e);
            }
        }

        protected void OnReadCompleted(object sender, SOLRELIO.Client.DataItemEventArgs e)
        {
            if (_ReadCompleted != null)
            {
                _ReadCompleted(this, e);
            }
        }

        /// <summary>
        /// This method can be used to raise the user modified event from the class whereever needed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnUserValueChanged(object sender, SOLRELIO.Client.DataItemEventArgs e)
        {
            if (_UserChangedDataItem != null)
            {
                _UserChangedDataItem(this, e);
            }
            
        }

        private SOLRELIO.Common.VariableDefinition _DataItemDefinition;
        public SOLRELIO.Common.VariableDefinition Definition
        {
            get { return _DataItemDefinition; }
            protected set { _DataItemDefinition = value; }
        }

        /// <summary>
        /// This is used to check the data is coming from Device or from Application
        /// Commissing values, Datetime are used from the Application
        /// </summary>
        public bool IsDeviceItem
        {
            get
            {
                // Any Source other than Application or Screen, including null, counts as a device
                // item.
                if (this.Definition.Source == "Device" ||
                    (this.Definition.Source != "Application" && this.Definition.Source != "Screen"))
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// This is used to check whether the item is stored statically
        /// </summary>
        public bool IsStaticItem
        {
            get
            {
                if (this.Definition.StorageType == "Static")
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// This property marshalls the Value of the item from and to the
        /// device. Any exception in getting the value is captured in the
        /// exception handling model and this can be rendered in the UI
        /// through binding
        /// </summary>
        public object DeviceValue
        {
            get
            {
                return _DeviceValue;
            }
            set
            {
                _DeviceValue = value;
                OnPropertyChanged("DeviceValue");
            }
        }

        public object Value
        {
            get
            {
                return _UserValue;
            }
            set
            {
                try
                {

                    // use this so that both user modfifed value and notification enabled flag is set
                    SetValue(value);
                }
                catch (Exception ex)
                {
                    Debug.Assert(false, ex.Message);
                    // The conversion error from SetValue is swallowed here, and the user value is
                    // cleared to null.
                    Log.Error("Terminal Image Could not found", ex);
                    _UserValue = null;
                }

            }
        }

        /// <summary>
        /// This is applicable only if the widget is of check type like check box, tree control etc.,
        /// </summary>
        public bool Checked
        {
            get
            {
                return _IsChecked;
            }
            set
            {
                _IsChecked = value;
                OnPropertyChanged("Checked");
            }
        }

        public IOStatus Status
        {
            get
            {
                return _Status;
            }
            set
            {
                _Status = value;
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// This will be TRUE only if there is a mismatch in the device and UserValue
        /// </summary>
        public bool IsHot
        {
            get
            {
                return _IsHot;
            }
            // Status is set after the flag, and an invalid edit takes priority over Edit. Clearing
            // the flag gives OnDynamicRead or Good, whatever the invalid flag is.
            set
            {
                _IsHot = value;
                OnPropertyChanged("IsHot");
                

                // This enables the Edit button in the TestValueScreen
                if (value == true)
                {
                    if (!_IsInvalidData)
                    {
                        Status = IOStatus.Edit;
                    }
                    else
                    {
                        Status = IOStatus.Error;
                    }
                }
                else
                {
                    if (_IsDynamicData)
                    {
                        Status = IOStatus.OnDynamicRead;
                    }
                    else
                    {
                        Status = IOStatus.Good;
                    }
                }
            }
        }

        /// <summary>
        /// Indicates that the user has input an invalid value into the control
        /// </summary>
        public bool IsInvalidData
        {
            get
            {
                return _IsInvalidData;
            }
            set
            {
                _IsInvalidData = value;
                OnPropertyChanged("IsInvalidData");
                
                // Clearing the invalid flag ignores the dynamic flag, so a dynamic item returns to
                // Edit or Good, not OnDynamicRead.
                if (value == true)
                {
                    Status = IOStatus.Error;
                }
                else
                {
                    if (_IsHot)
                    {
                        Status = IOStatus.Edit;
                    }
                    else
                    {
                        Status = IOStatus.Good;
                    }
                }
            }
        }

        /// <summary>
        /// Indicates that the item is being read dynamically
        /// </summary>
        public bool IsDynamicData
        {
            get
            {
                return _IsDynamicData;
            }
            set
            {
                _IsDynamicData = value;
                OnPropertyChanged("IsDynamicData");

                if (value == true)
                {
                    if (_IsInvalidData == false)
                    {
                        Status = IOStatus.OnDynamicRead;
                    }
                    else
                    {
                        Status = IOStatus.Error;
                    }
                }
                else
                {
                    // Turning dynamic reads off restores Status from the invalid and hot flags.
                    Status = _IsInvalidData ? IOStatus.Error : (_IsHot ? IOStatus.Edit : IOStatus.Good);
                }
            }
        }

        public bool Visible
        {
            get
            {
                return _IsVisible;
            }
            set
            {
                _IsVisible = value;
                OnPropertyChanged("Visible");
            }
        }

        /// <summary>
        /// Used to control the enable state of the item
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _IsEnabled;
            }
            set
            {
                _IsEnabled = value;
                OnPropertyChanged("Enabled");
            }
        }

        public string Name
        {

            get
            {
                return Definition.Name;
            }
        }

        /// <summary>
        /// Read/write item to highlight the item
        /// </summary>
        public bool IsHighlight
        {
            get
            {
                return _isHighlight;
            }

            set
            {
                _isHighlight = value;
                // The name raised here is IsHighlight, so bindings to IsHighlight refresh.
                OnPropertyChanged("IsHighlight");
            }
        }

        /// <summary>
        /// Used to set/ get the item's label out side the scope of this application
        /// This is not required in this application instance. But this will still be used
        /// by database and Keyboard controls
        /// </summary>
        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
                OnPropertyChanged("Label");
            }
        }

        /// <summary>
        /// Raises the generic property changed event from within this class.
        /// All the classes in this assembly will and must use this method to raise 
        /// all the Property cahnge events - True Law
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged(string propertyName)
        {
            // Handler exceptions are logged and swallowed so that one failing listener cannot
            // break a setter.
            try
            {
                if (_PropertyChanged != null)
                {
                    _PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

                }

            }
            catch(Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("Property changed", ex);
            }
        }

        /// <summary>
        /// Returns the collection of items related to this data item
        /// </summary>
        /// <returns></returns>
        public virtual SOLRELIO.Data.ItemCollection GetRelatedDataItems()
        {
            ItemCollection dataItemCollection = new ItemCollection();
            // Related items are returned as bare items that carry only a name, and the collection
            // is empty when none are defined.
            if (!Definition.ContainsElement("RelatedItems"))
            {
                return dataItemCollection;
            }
            GroupDefinition element = this.Definition.GetElement("RelatedItems") as GroupDefinition;
            if (element == null || element.Children == null)
            {
                return dataItemCollection;
            }
            
            foreach( GroupItemDefinition gid in element.Children)
            {
                SOLRELIO.Data.Item item = new Item();
                item.Name = gid.Name;
                dataItemCollection.Add(item);
            }
            return dataItemCollection;

        }

        /// <summary>
        /// This is called by the controller after successfully retrieving the subscription 
        /// value from the device to update all the related items in the group to update their
        /// calculated values
        /// </summary>
        /// <param name="itemValueResult"></param>
        public virtual void UpdateRelatedItem(ItemValueResult itemValueResult)
        {
        }

        /// <summary>
        /// This should be used to set value by all the child classes and the corresponding
        /// class should do a value conversion
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetValue(object value)
        {
            _UserValue = value;
        }

        #endregion

        #region Dispose Pattern

        /// <summary>
        /// Provides the actual implementation for cleanup. Can be called 
        /// by the Public Dispose method or by the class destructor.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_Device != null && _Device.ResourceProvider != null)
                {
                    // Removing a new delegate works because delegate equality compares the target
                    // and the method.
                    _Device.ResourceProvider.LanguageChanged -= new SOLRELIO.Localization.LanguageChangedDelegate(this.OnCultureChanged);
                }
                _Device = null;
                Definition = null;
                
            }
            base.Dispose(disposing);
        }
        #endregion

    }
}

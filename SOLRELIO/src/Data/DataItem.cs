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
    /// Base class for all FDA items -This class provide the implementation for
    /// IDataErrorInfo
    /// </summary>
    public class DataItem : DataItemBase, IDataItem
    {
        #region Public Properties / Methods  and Events

        public event DataItemEventArgs.DataItemHiddenEventDelegate DataItemHidden 
        {
            add
            {
                _DataItemHidden += value;
            }

            remove
            {
                _DataItemHidden -= value;
            }

        }

        public event DataItemEventArgs.DataItemVisibleEventDelegate DataItemVisible 
        {
            add
            {
                _DataItemVisible += value;
            }

            remove
            {
                _DataItemVisible -= value;
            }
        
        }

        public event DataItemEventArgs.DataItemEnabledEventDelegate DataItemEnabled 
        {
            add
            {
                _DataItemEnabled += value;
            }

            remove
            {
                _DataItemEnabled -= value;
            }
        
        }

        public event DataItemEventArgs.DataItemDisabledEventDelegate DataItemDisabled 
        {
            add
            {
                _DataItemDisabled += value;
            }

            remove
            {
                _DataItemDisabled -= value;
            }
        
        }


        private DataItemEventArgs.DataItemHiddenEventDelegate _DataItemHidden = null;
        private DataItemEventArgs.DataItemVisibleEventDelegate _DataItemVisible = null;
        private DataItemEventArgs.DataItemEnabledEventDelegate _DataItemEnabled = null;
        private DataItemEventArgs.DataItemDisabledEventDelegate _DataItemDisabled = null;



        //*************************************************************************
        //***********                   PUBLIC METHODS                ************* 
        //*************************************************************************


        public DataItem(SOLRELIO.Common.VariableDefinition dataItemDefinition,
                             SOLRELIO.Network.IDevice device,
                             SOLRELIO.Localization.IResourceProvider stringProvider) : base(dataItemDefinition, device, stringProvider)
        {
            
        }
        #endregion

        #region Modfied Public Properties

        /// <summary>
        /// This property marshalls the Value from and to the device. Any exception in getting the value is
        /// captured in the exception handling model and this can be rendered in the UI through binding
        /// </summary>
        public virtual string Text
        {
            get {
                try
                {
                    return GetFormatedText();
                }
                catch(Exception ex)
                {
                    Debug.Assert( false, ex.Message );
                    Log.Error( "error while format text", ex );
                }
                return String.Empty;
            }
            set
            {
                try
                {
					// The setter ignores text while SetValue is raising its notifications. This
					// keeps the binding feedback from calling SetUserValue again.
					if (_TextChangeNotify)
					{
						// set the text
						SetUserValue(value);
	                    
					}
                    
                }
                catch (Exception ex)
                {
                    Debug.Assert(false, ex.Message);
                    Log.Error("Error in set user value " , ex);
                }
                

            }
        }

        /// <summary>
        /// This is used to set the user value without bothering about Value and Text separation
        /// </summary>
        public object UserValue
        {
            get 
            {
                return Value;
            }

            set
            {
                SetUserValue(value);
            }
        }

        private object _oldValue;

        /// <summary>
        /// When DataItemChanges programmatically then we need the oldValue.
        /// </summary>
        public object OldValue
        {
            get { return _oldValue; }
            set { _oldValue = value; }
        }

        //********************************************************************************
        // FORMATING                  Formating      
        //********************************************************************************
        public virtual string GetFormatedText()
        {
            string returnValueText;

            if (Value == null)
                return string.Empty;

            // The non-short-circuit & evaluates both sides, and Value is already known to be
            // non-null here.
            if (Definition.IsAvoidNaN == true & Value.ToString() == "NaN")
            {
                try
                {
                    returnValueText = Value.ToString();
                    returnValueText = returnValueText.Replace("NaN", String.Empty);   
                    return returnValueText;
                }
                catch (Exception ex)
                {
                    Debug.Assert(false, ex.Message);
                    Log.Error("Error while formatting text", ex);
                }
            }

            if (Definition.DataType == "Float")
            {
                try
                {
                    double returnValue = Convert.ToDouble(Value);
                    // Floats of 100000 or more are shown in exponent form. For example, 123456.0
                    // becomes "1.234560000e+005". The format string does not change a string
                    // argument.
                    if (returnValue >= 100000)
                    {
                        returnValueText = string.Format("{0:0.00000}", returnValue.ToString("e9").Trim(new char[] { '\0' }));
                    }
                    else
                    {
                        returnValueText = Value.ToString();
                    }
                    return returnValueText;
                }
                catch (Exception ex)
                {
                    Debug.Assert(false, ex.Message);
                    Log.Error("Error while formatting text", ex);
                }
            }

            try
            {
                double result;
                // Text that parses as a number but belongs to a String item falls through to plain
                // trimmed text. Trailing NUL padding from the device is removed.
                if (double.TryParse(Value.ToString(), out result))
                {
                    if (Definition.DataType != "String")
                    {
                        double returnValue = Convert.ToDouble(Value);

                        if (returnValue >= 100000)
                        {
                            returnValueText = returnValue.ToString("e9").Trim(new char[] { '\0' });
                        }
                        else
                        {
                            returnValueText = Value.ToString().Trim(new char[] { '\0' });
                        }
                        return returnValueText;
                    }
                    returnValueText = Value.ToString().Trim(new char[] { '\0' });
                }
                returnValueText = Value.ToString().Trim(new char[] { '\0' });
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("Error while formatting text ", ex);
                return string.Empty;
            }
            return returnValueText;
        }

        /// <summary>
        /// Sets the edit, converts it to the native type, and marks the item hot when it differs
        /// from the device value. UserChangedDataItem is raised even when this fails.
        /// </summary>
        public virtual void SetUserValue(object value)
        {
            try
            {
                Guard.ArgumentNotNull(value, "value");
                // return if the data item type is not a string and value is empty
                if (string.IsNullOrEmpty(value.ToString()) && Definition.DataType != "String")
                {
                    return;
                }

                // start off by setting the value so that the UI
                // gets the updated value
                this.Value = value;

                // Now convert value to native object and save in validatedObject
                object validatedValue;
                // On a failed conversion the raw input stays in Value, so the UI keeps what the
                // user typed.
                bool ret = SystemLanguageConvertor.ConvertValueToNativeType(Definition.DataType, 
                                                                             value, 
                                                                             out validatedValue);
                // set the conveted value to the Value
                // This is done so that the when validtion has faield and edit is not
                // resent, the values stored in the UI are still relavant
                if (ret)
                {
                    Value = validatedValue;
                    IsInvalidData = false;
                    ValidationError = null;
                }
                else
                {
                    // Since the return value is not a valid type we need to indicate
                    // that the user has entered invalid data
                    IsInvalidData = true;
                    // This is a resource key, not display text. A later valid edit clears
                    // IsInvalidData and this error.
                    ValidationError = "res_InputStringNotCorrectFormat";
                }


                // compare with existing DeviceValue
                ValueComparer valueComparer = new ValueComparer( Definition.DataType);
                

                // if there is a change in value then set the hot flag to true
                IsHot = (valueComparer.Comapre( _DeviceValue, Value ) != 0) ? true : false; 
            }
            catch(Exception ex)
            {
                Debug.Assert( false, ex.Message );
                Log.Error( "Exception Occured while setting the UserValue to the DataItem", ex );

            }

            OnUserValueChanged( this, new DataItemEventArgs( this ));
              
        }

        /// <summary>
        /// Visible=false - so send the event
        /// </summary>
        protected void OnDataItemHidden()
        {

            if (_DataItemHidden != null)
            {
                _DataItemHidden(this, new SOLRELIO.Client.DataItemEventArgs(this));
            }
        }

        /// <summary>
        /// Made visible control
        /// </summary>
        protected void OnDataItemVisible()
        {

            if (_DataItemVisible != null)
            {
                _DataItemVisible(this, new SOLRELIO.Client.DataItemEventArgs(this));
            }
        }

        /// <summary>
        /// Enable the control
        /// </summary>
        protected void OnDataItemEnabled()
        {

            if (_DataItemEnabled != null)
            {
                _DataItemEnabled(this, new SOLRELIO.Client.DataItemEventArgs(this));
            }
        }

        /// <summary>
        /// Disable the control
        /// </summary>
        protected void OnDataItemDisabled()
        {

            if (_DataItemDisabled != null)
            {
                _DataItemDisabled(this, new SOLRELIO.Client.DataItemEventArgs(this));
            }
        }

        /// <summary>
        /// This should be used to set value by all the child classes and the corresponding
        /// class should do a value conversion
        /// </summary>
        /// <param name="value"></param>
        public override void SetValue(object value)
        {
            // Null is ignored, so neither Value nor Text can be cleared to null through here.
            if (value == null)
            {
                return;
            }

            
            try
            {
                // stop the text change notification. This is required because the Value and Text
                // fields both can be used to set the value. It they are used interchangeably :-)
                // a recursion will happen. Setting _TextChangeNotify = false breaks the loop
                // if this flag is not cleared then a recurion will be encountered.
                _TextChangeNotify = false;

                // store old value
                OldValue = _UserValue;

                _UserValue = value;

                // Fire an event to say that the value field is updated only by the 
                // DataItem class
                OnPropertyChanged("Value");
                OnPropertyChanged("Text");
                OnPropertyChanged("UserValue");

                _TextChangeNotify = true;
            }
            catch(Exception ex)
            {
                Debug.Assert( false, ex.Message );
                Log.Error( "Error while setting value", ex );

            }
        }

        #endregion

        #region Overrides

        public override String ToString()
        {
            return Name + " = " + Text;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This is used to set the device value on read completion to the
        /// item. If there is any conversion, all the classes have to override it and provide
        /// the algorithm for that
        /// </summary>
        /// <param name="itemValueResult"></param>
        public virtual void SetDeviceValue(ItemValueResult itemValueResult)
        {
            try
            {
                SetDeviceValueInternal(itemValueResult.Value);

                // Subscription case - If the item is not hot then only change the value
                // when the value does not change when the item is hot, the value and text
                // will remain as it is.
                if (IsHot == true)
                    return;

                Value = itemValueResult.Value;
            }
            catch(Exception ex)
            {
                Debug.Assert( false, ex.Message );
                Log.Error( "Error while setting device value " , ex);

            }
        }

        protected void SetDeviceValueInternal(object value)
        {
            try
            {
                // Compare the inputValue against the existing value
                ValueComparer valueComparer = new ValueComparer( Definition.DataType);
                    
                // The change event is raised after DeviceValue is stored, so handlers see
                // the new device value. ReadCompleted is raised on every read.
                if( valueComparer.Comapre( _DeviceValue, value ) != 0 )
                {
                    DeviceValue = value;        
                    //raise hte event
                    OnDeviceValueChanged( this, new DataItemEventArgs( this ));
                }

                // raise the read completed event
                OnReadCompleted( this, new DataItemEventArgs( this ));
                    
            }
            catch ( Exception ex )    
            {
                Debug.Assert( false, ex.Message );
                Log.Error( "Error on setting device value", ex );
                
            }
        }


        /// <summary>
        /// This method allow value to be set regardless whether the subscription value is
        /// 'Hot' or not
        /// This is used for derived items that are calculated after the general subcription cycle
        /// and should not be 
        /// </summary>
        /// <param name="itemValueResult"></param>
        public virtual void ForceSetDeviceValue(ItemValueResult itemValueResult)
        {
            Guard.ArgumentNotNull(itemValueResult, "itemValueResult");
            try
            {
                // Subscription case - If the item is not hot then only change the value
                // when the value does not change when the item is hot, the value and text
                // will remain as it is.
                Value = itemValueResult.Value;

                // Compare the inputValue against the existing value
                SetDeviceValueInternal(itemValueResult.Value);
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("Exception in ForceSetDeviceValue", ex);
            }
            
        }

		public virtual void ForceSetDeviceValue(object itemValueResult)
		{
			try
			{
				// Subscription case - If the item is not hot then only change the value
				// when the value does not change when the item is hot, the value and text
				// will remain as it is.
				Value = itemValueResult;

				// Compare the inputValue against the existing value
				SetDeviceValueInternal(itemValueResult);
			}
			catch (Exception ex)
			{
				Debug.Assert(false, ex.Message);
				Log.Error("Exception in ForceSetDeviceValue", ex);
			}
		}


        /// <summary>
        /// Returns the ItemValue of the current data item to be used when issuing a Write call
        /// It will also wrap the IdentifierClone in the ItemValue in a new wrapper to have all
        /// the attribute port accesible for this application
        /// </summary>
        /// <returns></returns>
        public virtual ItemValue GetWritableValue()
        {
            return new ItemValue(new ItemIdentifier(this.Definition.Name)) {Value = this.Value};
        }

        /// <summary>
        /// Returns the ItemValue of the current data item to be used when issuing a Read call
        /// It will also wrap the IdentifierClone in the ItemValue in a new wrapper to have all
        /// the attribute port accesible for this application
        /// </summary>
        /// <returns></returns>
        public virtual Item GetItemToRead()
        {
            Item returnItem = new Item(new ItemIdentifier(Definition.Name));
            return returnItem;
        }

    #endregion


        #region IDataErrorInfo Members

        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Validates the inputted value againat the defined validators
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public string this[string columnName]
        {
            get
            {
                string result = null;

                if (columnName == "UserValue")
                {
                    // An error is shown only while the item is hot. Once the value equals the
                    // device value again, the last error is hidden.
                    if (IsHot)
                    {
                        result = ValidationError;
                    }
                }

                return result;
            }
        }


        #endregion

        /// <summary>
        /// Holds the string of last validation error
        /// </summary>
        /// <value>The validation error.</value>
        public string ValidationError { get; set; }
    }
}

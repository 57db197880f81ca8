/*
 * Turns bound values into display text through a device formatter for bindings whose target type
 * is string, and passes every other conversion through unchanged. The formatter name is picked
 * from the control definition's Formatter, then the data item definition's Formatter, then its
 * DataType. The format string is picked from the control definition, then the data item
 * definition. The converter asks Controller.Device for the formatter. ConvertBack returns the
 * value as given, and any error in Convert is logged and the raw value is returned.
 */
using System;
using System.Windows.Data;
using SOLRELIO.Common;
using SOLRELIO.Localization;
using SOLRELIO.UI;
using SOLRELIO.Data;
using System.Diagnostics;

namespace SOLRELIO.Controls
{
    public class DataValueConveter : IValueConverter
    {
        private DataItem _DataItem = null;
        public DataItem DataItem
        {
            get { return _DataItem; }
            set { _DataItem = value; }
        }

        /// <summary>
        /// Gives an empty string for null and ToString for anything else, with no formatter lookup.
        /// </summary>
        public string Format(object value)
        {
            if (value == null) return string.Empty;
            return value.ToString();
        }
        private IWidgetController _Controller;
        public IWidgetController Controller
        {
            get { return _Controller; }
            set { _Controller = value; }
        }

        private IControl _Control;
        public IControl Control
        {
            get { return _Control; }
            set { _Control = value; }
        }
    
        public void Initialize()
        {
        }
        #region IValueConverter Members

        /// <summary>
        /// For example, when the control definition has no Formatter and the data item definition
        /// has DataType "double" and FormatString "F2", the formatter for "double" is called with
        /// "F2".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try {


                // Only string targets are formatted. Any other target type gets the value back
                // unchanged.
                if (targetType == typeof(string))
                {

                    if (value != null)
                    {
                        string dataType = "";
                        if (Control != null && Control.Definition != null && !string.IsNullOrWhiteSpace(Control.Definition.Formatter))
                        {
                            dataType = Control.Definition.Formatter;
                        }
                        else if (DataItem != null && DataItem.Definition != null && !string.IsNullOrWhiteSpace(DataItem.Definition.Formatter))
                        {
                            dataType = DataItem.Definition.Formatter;

                        }
                        else if (DataItem != null && DataItem.Definition != null && !string.IsNullOrWhiteSpace(DataItem.Definition.DataType))
                        {
                            dataType = DataItem.Definition.DataType;
                        }
                        string formatString = "";
                        if (Control != null && Control.Definition != null && !string.IsNullOrWhiteSpace(Control.Definition.FormatString))
                        {
                            formatString = Control.Definition.FormatString;
                        }
                        else if (DataItem != null && DataItem.Definition != null && !string.IsNullOrWhiteSpace(DataItem.Definition.FormatString))
                        {
                            formatString = DataItem.Definition.FormatString;
                        }
                        // If no formatter name was found, or GetFormatter returns null, the text
                        // is plain ToString.
                        if (!string.IsNullOrWhiteSpace(dataType))
                        {
                            // Needs Controller to be set once a formatter name is found.
                            IValueFormatter formatter = Controller.Device.GetFormatter(dataType);
                            if (formatter != null)
                            {
                                return formatter.Format(value, formatString);
                            }

                        }
                        return value.ToString();
                    }
                    else
                    return string.Empty;
                }
                return value;
            }
           
           
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("Exception Captured", ex);
            }
            // Reached only after the catch has logged an exception.
            return value;

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            return value;
        }

        #endregion
    }
}

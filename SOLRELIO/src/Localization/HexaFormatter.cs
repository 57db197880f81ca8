using System;
using System.Diagnostics;

namespace SOLRELIO.Localization
{
    /// <summary>
    /// HexaDecimal formatter
    /// </summary>
    public class HexaFormatter : FormatterBase, IValueFormatter
    {
        #region Constructor
        
        /// <summary>
        /// Default constructor
        /// </summary>
        public HexaFormatter()
            :base()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Do the formatting and retrun the formatted value
        /// </summary>
        /// <param name="value"> value to be formatted  </param>
        /// <param name="formatString"> format string to be used for formatting</param>
        /// <returns> Returns formatted value </returns>
        public string Format(object value, string formatString)
        {
            // Any exception in the try falls through to the value's own ToString, or an empty
            // string for null.
            try
            {
                // This is an OR, so a null value with a non-empty format string still enters and
                // yields just "0x".
                if ((value != null) || !string.IsNullOrEmpty(formatString))
                {
                    // The X specifier needs an integral value; a string or float value throws
                    // FormatException and ends in the catch.
                    return "0x" + string.Format("{0:X}", value);
                }
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Debug.Assert(false);
                Log.Error("Exception Captured", ex);
            }
            if(value!=null)
            return value.ToString();
            return string.Empty;
        }

        #endregion
    }
}

using System;
using System.Diagnostics;

namespace SOLRELIO.Localization
{
    /// <summary>
    /// MicroSec format
    /// </summary>
    public class MicroSecFormatter : FormatterBase, IValueFormatter
    {
        #region Constructor

        /// <summary>
        /// Default constructor 
        /// </summary>
        public MicroSecFormatter()
            : base()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Do the formatting and retrun the formatted value
        /// </summary>
        /// <param name="value"> value to be formatted</param>
        /// <param name="formatString"> format string to be used for formatting</param>
        /// <returns> Returns formatted value </returns>
        public string Format(object value, string formatString)
        {
            try
            {
                float testFloat;
                // A null value throws here and is caught; the null check after the catch then
                // returns null.
                if (float.TryParse(value.ToString(), out testFloat))
                {
                    // The value is taken as seconds and scaled to microseconds, e.g. 0.000025
                    // becomes 25.
                    testFloat = testFloat * 1000000;
                    // The formatted result is float precision, so large values lose digits beyond
                    // about seven significant figures.
                    string floatString = string.Format("{0:" + formatString + "}", testFloat);
                    return floatString;
                }
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("Exception Captured", ex);
                Debug.Assert(false);
            }
            if (value != null && !string.IsNullOrWhiteSpace(value.ToString()))
            {
                try
                {
                    return string.Format("{0:0.00000}", Convert.ToDouble(value));
                }
                catch (FormatException ex)
                {
                    Log.Error("Exception Captured", ex);
                }
            }
            return null;
        }

        #endregion
    }
} 

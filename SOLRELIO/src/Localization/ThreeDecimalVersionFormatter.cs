using System;
using System.Diagnostics;

namespace SOLRELIO.Localization
{
    /// <summary>
    /// Three hexa decimal formatter
    /// </summary>
    public class ThreeDecimalVersionFormatter:FormatterBase,IValueFormatter
    {
        #region Constructor
        
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ThreeDecimalVersionFormatter()
            : base()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Do the formatting and retrun the formatted value
        /// </summary>
        /// <param name="value"> value to be formatted </param>
        /// <param name="formatString"> format string to be used for formatting</param>
        /// <returns> Returns formatted value </returns>
        public string Format(object value, string formatString)
        {
            // Errors are logged and the raw value is returned.
            try
            {
                // Blank text skips the conversion and is returned as it is.
                if ((value != null) && !string.IsNullOrWhiteSpace(value.ToString()))
                {
                    // With IsSimulation enabled the value is read as tenths (123 becomes 12.30);
                    // otherwise as hundredths (123 becomes 1.23).
                    if (Device.IsFeatureEnabled("IsSimulation"))
                        return string.Format("{0:0.00}", Convert.ToDouble(value) / 10.0);
                    else
                        return string.Format("{0:0.00}", Convert.ToDouble(value) / 100.0);

                }
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("ThreeDecimalVersionFormatter Exception Captured", ex);
                Debug.Assert(false);
            }
            if (value != null)
                return value.ToString();
            else
                return string.Empty;
        } 

        #endregion 
    }
}

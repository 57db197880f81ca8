using System;
using System.Diagnostics;
using SOLRELIO.Localization;

namespace SOLRELIO.Localization
{
    /// <summary>
    /// Shows a stored integer with one decimal place, as tenths.
    /// </summary>
    class TwoDecimalVersionFormatter : FormatterBase, IValueFormatter
    {
        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public TwoDecimalVersionFormatter()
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
                if ((value != null) && !string.IsNullOrWhiteSpace(value.ToString()))
                {
                    // Both branches divide by 10, so the IsHart feature does not change the
                    // result: 25 becomes 2.5.
                    if(Device.IsFeatureEnabled("IsHart"))
                    return string.Format("{0:0.0}", Convert.ToDouble(value) / 10.0);
                else
                    return string.Format("{0:0.0}", Convert.ToDouble(value) /10.0);
                }
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Debug.Assert(false);
                Log.Error("TwoDecimalVersionFormatter Exception Captured", ex);
            }
            if (value != null)
                return value.ToString();
            else
                return string.Empty;
        }

        #endregion 
    }
}

using System;
using System.Diagnostics;
using SOLRELIO.Localization;

namespace SOLRELIO.Localization
{
    /// <summary>
    /// Formatter for two bit decimal value
    /// </summary>
    public class TwoDecimalSoftwareVersionFormatter : FormatterBase, IValueFormatter
    {
        #region Constructor
        
        /// <summary>
        /// Default constructor for the TwoDecimalSoftwareVersionFormatter class.
        /// </summary>
        public TwoDecimalSoftwareVersionFormatter() 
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
            try
            {
                // The stored integer holds tenths, e.g. 12 becomes 1.2; blank text is returned
                // unchanged.
                if ((value != null) && !string.IsNullOrWhiteSpace(value.ToString()))
                    return string.Format("{0:0.0}", Convert.ToDouble(value) / 10.0);
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Debug.Assert(false);
                Log.Error("Exception Captured", ex);
            }
            if (value != null)
                return value.ToString();
            else
                return string.Empty;
        }

        #endregion 
    }
}

using System;
using System.Text;
using System.Diagnostics;
namespace SOLRELIO.Localization
{
    /// <summary>
    /// A zero revision is shown as the localized NotAvailable text, and any other value as it is.
    /// </summary>
    class HardwareRevisionFormatter : FormatterBase, IValueFormatter
    {
        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public HardwareRevisionFormatter()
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
            // Any exception is logged and the raw value, or an empty string for null, is returned.
            try
            {
                if ((value != null))
                {
                    // Only the exact text "0" maps to NotAvailable; values such as "00" or "0.0"
                    // are shown as they are.
                    if (value.ToString() == "0")
                        return Device.ResourceProvider.GetString("NotAvailable");
                    else
                        return value.ToString();
                }
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("HardwareRevisionFormatter Exception Captured", ex);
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

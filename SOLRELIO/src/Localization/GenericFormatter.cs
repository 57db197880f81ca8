using System;
using System.Diagnostics;

namespace SOLRELIO.Localization
{
    /// <summary>
    /// Generic Formatter
    /// </summary>
    public class GenericFormatter: FormatterBase,IValueFormatter
    {
        #region Constructor
        
        /// <summary>
        /// Default Constructor
        /// </summary>
        public GenericFormatter()
            :base()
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
            // Any exception is logged and an empty string is returned.
            try
            {
                if (value != null)
                {
                    // The format string is ignored; the value's own ToString is shown.
                    return value.ToString();
                }
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("Exception Captured", ex);
                Debug.Assert(false);
            }
            // Null, and any value whose ToString throws, gives an empty string.
            return string.Empty;
        }
        #endregion 
    }
}

using System;
using System.Diagnostics;

namespace SOLRELIO.Localization
{
    /// <summary>
    /// Integer formatter
    /// </summary>
    public class IntFormatter : FormatterBase, IValueFormatter
    {
        #region Constructor
       
        /// <summary>
        /// Default constructor for the  IntFormatter
        /// </summary>
        public IntFormatter()
            : base()
        {
           
        }
        #endregion
        
        #region Methods
        
        /// <summary>
        /// Formats format of the value of the object based on the format string
        /// </summary>
        /// <param name="value"> object value which needs to be formatted </param>
        /// <param name="formatString"> format string describing the format of the value </param>
        /// <returns> Returns formatted value </returns>
        public string Format(object value, string formatString)
        {
            // Any exception inside the try is logged and falls through to the plain ToString of
            // the value below, so a bad format never reaches the caller as an exception.
            try
            {
                if ((value != null) && !string.IsNullOrEmpty(formatString))
                {
                    // Convert.ToInt32 rounds fractional values and throws for text that is not an
                    // integer or for values outside the Int32 range; both cases end in the catch.
                    return string.Format("{0:" + formatString.ToString() + "}", Convert.ToInt32(value));
                   
                }
                else
                {
                    // With a null value or no format string the value is shown as is;
                    // string.Format turns null into an empty string here.
                    return string.Format("{0}", value);
                }
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("Exception Captured", ex);
                Debug.Assert(false);
            }
            // Reached only after an exception, so a null value gives null rather than the empty
            // string the normal path returns.
            if (value != null)
                return value.ToString();
            else
                return null;
        }

        #endregion 
    }
}

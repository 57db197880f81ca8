using System;
using System.Text;
using System.Diagnostics;

namespace SOLRELIO.Localization
{
    /// <summary>
    /// Product Code formatter
    /// </summary>
    public class OrionProductCodeFormatter : FormatterBase, IValueFormatter
    {
        /// <summary>
        /// Instance state that outlives one call; this result is only read right after it is set.
        /// </summary>
        private string formatedValue = string.Empty;

        #region Constructor
       
        /// <summary>
        /// Default constructor for the  OrionProductCodeFormatter
        /// </summary>
        public OrionProductCodeFormatter() : base()
        {
            
        }
        #endregion

        #region Methods
        /// <summary>
        /// Format the value using the format string
        /// </summary>
        /// <param name="value">value to be formatted</param>
        /// <param name="formatString">formatter</param>
        /// <returns>returns the formatted value</returns>
        public string Format(object value, string formatString)
        {
            try
            {
                // Only non-null blank text is replaced with the localized EmptyID text; other
                // values pass through unchanged.
                if (value !=null && string.IsNullOrWhiteSpace(value.ToString()))
                {
                    formatedValue = Device.ResourceProvider.GetString("EmptyID");
                    return formatedValue;
                }
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Debug.Assert(false);
                Log.Error("OrionProductCodeFormatter Exception captured", ex);
            }
            if (value != null)
                return value.ToString();
            else
                return string.Empty;
        }
        #endregion 
    }
}

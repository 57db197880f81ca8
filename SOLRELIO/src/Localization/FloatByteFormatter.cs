namespace SOLRELIO.Localization
{
    /// <summary>
    /// Float byte formatter
    /// </summary>
    public class FloatByteFormatter:FormatterBase,IValueFormatter
    {
        #region Constructor


        /// <summary>
        /// Default constructor for the  FloatByteFormatter
        /// </summary>
        public FloatByteFormatter()
            : base()
        {

        }
        #endregion


        #region Methods

        /// <summary>
        /// Formats format of the value of the object based on the format string
        /// </summary>
        /// <param name="value"> object value which needs to be formatted</param>
        /// <param name="formatString"> format string describing the format of the value</param>
        /// <returns> Returns formatted value </returns>
        public string Format(object value, string formatString)
        {
            // Every input, including null, gives an empty string.
            return string.Empty;
        }

        #endregion 
    }
}

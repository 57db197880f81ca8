using System;
using System.Diagnostics;

namespace SOLRELIO.Localization
{
    /// <summary>
    /// Custom date formatter
    /// </summary>
    public class DateFormatter : FormatterBase, IValueFormatter
    {
        #region Constructor
        
        /// <summary>
        /// Default constructor for the Date Formatter class.
        /// </summary>
        public DateFormatter()
            :base()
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
                // A DateTime is formatted directly with formatString as a DateTime format.
                if (value is DateTime)
                {
                    DateTime dateText = Convert.ToDateTime(value);
                    return dateText.ToString(formatString);
                }
                else
                {
                    // Any other value is taken as a count of seconds from the epoch set below;
                    // non-numeric input throws and ends in the catch.
                    TimeSpan epochTS = TimeSpan.FromSeconds(Convert.ToDouble(value));
                   
                    // Zero seconds means no date is set and shows "None"; Convert.ToInt32 rounds,
                    // so values below 0.5 also count as zero.
                    if (Convert.ToInt32(value) == 0)
                    {
                        return "None";
                    }

                    // Seconds are counted from 1996-01-01, e.g. 86400 gives 1996-01-02.
                    DateTime epoch = new DateTime(1996, 01, 01);
                    DateTime date = new DateTime(epochTS.Ticks);
                    // This replaces the value built on the line above; only epoch plus offset is
                    // used.
                    date = epoch + epochTS; 

                    if (string.IsNullOrEmpty(formatString))
                    {
                        return string.Empty;
                    }

                    // Here formatString is a composite format, such as {0:d}, not a bare DateTime
                    // pattern as in the branch above.
                    return string.Format(formatString, date);
                }
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("Exception Captured", ex);
            }
            // A null value throws here after an exception, because this line is outside the try.
            return value.ToString();
        }

        #endregion
    }
}

/*
 * Turns a numeric device value into a three-decimal string by scaling it down; a null value or one
 * that does not parse as a float gives an empty string.
 */
using System;
using System.Diagnostics;

namespace SOLRELIO.Localization
{
    public class BurstTriggerUpdateRateFormatter : FormatterBase, IValueFormatter
    {

        #region Constructor

        /// <summary>
        /// Default constructor for the  BurstTriggerUpdateRateFormatter
        /// </summary>
        public BurstTriggerUpdateRateFormatter()
            : base()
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
            string formatedValue = string.Empty;
            try
            {
                if (value != null)
                {
                    float outVal;
                    // Parsing goes through the value's string form, so boxed numbers and numeric
                    // text are handled the same way.
                    if (float.TryParse(value.ToString(), out outVal))
                    {
                        // Divides by 32 and then by 1000, so 64000 becomes 2000 and then 2,
                        // printed as "2.000".
                        outVal = outVal / 32f * 1f / 1000f;
                        formatedValue = string.Format("{0:0.000}", outVal);
                    }
                }

            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("Failed to format the value in SensorFailureTimeoutFormatter", ex);
                // On an unexpected exception the raw value text is returned in place of the empty
                // default.
                formatedValue = value.ToString();
            }
            return formatedValue;
        }

        #endregion 
    }
}

using System;
using System.Linq;
using System.Diagnostics;

namespace SOLRELIO.Localization
{
    /// <summary>
    /// Float formatter
    /// </summary>
    public class FloatFormatter : FormatterBase, IValueFormatter
    {
        #region Constructor

        /// <summary>
        /// Default constructor for the Float Formatter class.
        /// </summary>
        public FloatFormatter()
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
            
            // A null formatString throws on ToString in the condition below, which lands in the
            // catch and returns the raw value.
            try
            {
                if ((value != null) && !string.IsNullOrEmpty(formatString.ToString()))
                {
                    //to avoid exponential notation
                    string formattedValue = string.Empty;
                    //Converted to use TryParse as device could return this format "25.3698806762695E-2"
                    bool parsed;
                    float floatvalue;
                    // TryParse uses the current culture, so a decimal separator that does not
                    // match the culture makes the parse fail and the raw text is returned
                    // unchanged.
                    parsed = float.TryParse(value.ToString(), out floatvalue);

                     if (parsed)
                     {
                        // A float whose default ToString uses exponent notation, for example
                        // 1E-05, is handled apart so the caller's format does not hide very small
                        // or very large numbers.
                        if (floatvalue.ToString().Contains("e") || floatvalue.ToString().Contains("E"))
                        {
                            //Device has been restricted to have six decimal digits only while sending data to higher levels /DD and libraries/
                            //1e-005
                            if ((floatvalue >= 0.00001f) && (floatvalue <= 0.00009f)) 
                            {
                                // Values from 0.00001 to 0.00009 are rounded to five places and
                                // shown with the caller's format, e.g. 4.2E-05 becomes 0.00004
                                // under format 0.00000.
                                return string.Format("{0:" + formatString.ToString() + "}", Math.Round(Convert.ToDouble(floatvalue), 5));

                            }
                            else
                            {
                                // Every other exponent value keeps scientific form with nine
                                // decimals, e.g. 1.5E+20 becomes 1.500000000e+020.
                                formattedValue = floatvalue.ToString("e9");
                            }
                        }
                        else
                        {
                            // Values without an exponent are rounded to five decimals before the
                            // caller's format is applied.
                            formattedValue = string.Format("{0:" + formatString.ToString() + "}", Math.Round(Convert.ToDouble(floatvalue), 5));
                        }
                        return formattedValue;
                     }
				     // Text that is not a float is returned unchanged.
				     return value.ToString();
                }
                else
                {
                    // Without a format string the same exponent handling applies, using the fixed
                    // format 0.00000 for the small range.
                    if (value != null)
                    {
                        bool parsed;
                        float floatvalue;
                        parsed = float.TryParse(value.ToString(), out floatvalue);
                        if (parsed)
                        {
                            if (floatvalue.ToString().Contains("e") || floatvalue.ToString().Contains("E"))
                            {
                                //Device has been restricted to have six decimal digits only while sending data to higher levels /DD and libraries/
                                //1e-005

                                if ((floatvalue >= 0.00001f) && (floatvalue <= 0.00009f))
                                {
                                    return string.Format("{0:0.00000}", Math.Round(Convert.ToDouble(floatvalue), 5));

                                }
                                else
                                {
                                    return floatvalue.ToString("e9");
                                }
                            }
                        }
                        // Parsed values without an exponent, and unparsable text, are returned
                        // exactly as given.
                        return value.ToString();
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Debug.Assert(false);
                Log.Error("Error while formatting text", ex);
            }
            if (value != null)
                return value.ToString();
            else
                return null;
        }

        #endregion
    }
}

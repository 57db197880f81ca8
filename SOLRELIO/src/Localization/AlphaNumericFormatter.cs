/*
 * Formats a value by removing every character that is not a letter a to z, a digit or a space, and
 * also any "s" that directly follows a quote or an apostrophe; formatString is ignored.
 */
namespace SOLRELIO.Localization
{
    using System;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Class file for Formatter for alphanumeric values
    ///</summary>
    public class AlphaNumericFormatter : FormatterBase, IValueFormatter, IDisposable
    {
        public AlphaNumericFormatter()
        {
        }
        public string Format(Object value, string formatString)
        {
            string formatedValue = string.Empty;
            try
            {
                // Example: It's 5°C becomes It 5C, because the apostrophe, the s after it and the
                // degree sign all match.
                Regex clean = new Regex("(?:[^a-z0-9 ]|(?<=['\"])s)"
                          , RegexOptions.IgnoreCase
                          | RegexOptions.CultureInvariant
                          | RegexOptions.Compiled
                            );

                String cleaned = clean.Replace(value.ToString(), String.Empty);
                formatedValue = clean.Replace(value.ToString(), String.Empty);
               
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.Assert(false, e.Message);
                Log.Error("Exception Captured", e);
                System.Diagnostics.Debug.Assert(false);
                formatedValue = string.Format("{0:0.00000}", Convert.ToDouble(value));
            }

            return formatedValue;
        }
       
    }
}

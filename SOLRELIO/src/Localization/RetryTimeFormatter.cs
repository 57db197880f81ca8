/*
 * Turns a retry count into a time by multiplying it by 0.00003125, which is 1/32000, so a count of
 * 32000 gives 1 and 16000 gives 0.5.
 */
namespace SOLRELIO.Localization
{
    using System;

    /// <summary>
    /// Formatter that converts a retry count into a time value
    ///</summary>
    public class RetryTimeFormatter : FormatterBase, IValueFormatter, IDisposable
    {
        public RetryTimeFormatter()
        {
        }
        public string Format(Object value, string formatString)
        {
            string formatedValue = string.Empty;
            try
            {
                // A negative or non-numeric value throws here and yields an empty string; null
                // converts to 0 and gives 0.
                UInt32 retryCount = Convert.ToUInt32(value);
                double retryTime = retryCount * 0.00003125;
                formatedValue = retryTime.ToString();
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.Assert(false, e.Message);
                Log.Error("Exception Captured", e);
            }

            return formatedValue;
        }
    }
}

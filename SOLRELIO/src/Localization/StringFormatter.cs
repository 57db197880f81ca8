/*
 * Returns the value's ToString text, or an empty string when the value is null or ToString throws;
 * formatString is ignored.
 */
namespace SOLRELIO.Localization
{
    using System;
	
    /// <summary>
    /// Class file for Formatter for string values
    ///</summary>
    public class StringFormatter : FormatterBase,IValueFormatter, IDisposable
	{
		public StringFormatter()
            : base()
		{
		}
		public string Format(Object value ,string formatString)
		{
			try 
			{
                if(null != value){
                    return value.ToString().ToString();
                }

				return String.Empty;

			}
			catch(Exception e) 
			{
				System.Diagnostics.Debug.Assert(false, e.Message);
				System.Diagnostics.Debug.Assert(false);
                Log.Error("Exception Captured", e);
				return String.Empty;
			}  
		}
	}
}

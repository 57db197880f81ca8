/*
 * Returns the part of a value before its first slash, so kg/h gives kg. formatString is ignored,
 * and null, blank or unusable input gives an empty string.
 */
namespace SOLRELIO.Localization
{
    using System;

    /// <summary>
    /// Class file for Formatter for unit values
    ///</summary>
    public class UnitFormatter : FormatterBase, IValueFormatter, IDisposable
    {
        public UnitFormatter()
        {
        }
        public string Format(Object value, string formatString)
        {
            try
            {
               
                if(null != value)
                {
                    string strValue = value.ToString();

                    if(!string.IsNullOrWhiteSpace(strValue))
                    {
                        // RemoveEmptyEntries drops empty pieces, so /h yields h. A value made only
                        // of slashes leaves no entries, so indexing [0] throws, and the catch
                        // turns that into an empty string.
                        string[] arrayValue= strValue.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                        if(!string.IsNullOrWhiteSpace(arrayValue[0]))
                        {
                            return arrayValue[0];
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                System.Diagnostics.Debug.Assert(false, e.Message);
                Log.Error("Terminal Image Could not found", e);
                System.Diagnostics.Debug.Assert(false);
            }

            return string.Empty;
        }
    }
}

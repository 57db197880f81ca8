/*
 * Formats a data item's value as a date for display. A DateTime value gives its date part in the
 * current culture's default form; any other value is taken as seconds after 1 January 1996 and
 * formatted with the definition's format string, read once in the constructor. Values that cannot
 * be converted are logged and give an empty string.
 */
using System;
using System.Diagnostics;

using SOLRELIO.Common;
using SOLRELIO.Network;
using SOLRELIO.Util;
using SOLRELIO.Localization;

namespace SOLRELIO.Data
{
    public class BindableDateTimeDataItem : DataItem
    {
        string _Format = string.Empty;
        public BindableDateTimeDataItem(VariableDefinition dataItemDefinition, IDevice device, IResourceProvider stringProvider)
            : base(dataItemDefinition, device, stringProvider)
        {
            _Format = dataItemDefinition.FormatString;
        }

       public override string  GetFormatedText()
        {
            try
            {
                if (Value is DateTime)
                {
                    return Convert.ToDateTime(Value).Date.ToString();
                }
                else
                {
                    TimeSpan timespan = TimeSpan.FromSeconds(Convert.ToDouble(Value));
                    // Convert.ToInt32 rounds, so 0.4 seconds also counts as zero and shows None;
                    // 86400 gives 2 January 1996.
                    if (Convert.ToInt32(Value) == 0)
                        return "None";

                    DateTime time = new DateTime(1996, 1, 1);
                    DateTime date = new DateTime(timespan.Ticks);
                    date = time + timespan;
                    // With no format string the result is empty rather than a default date text.
                    if (string.IsNullOrEmpty(_Format))
                    {
                        return string.Empty;
                    }
                    else
                    {
                        return string.Format(_Format, date);
                    }
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.Assert(false, e.Message);
                Log.Error("Unable to Set Formatted Date Time", e);
            }
            return string.Empty;
        }     
    }
}

/*
 * Formats a data item's value as a date the same way as the bindable variant, and also keeps a
 * separate current date. That date is set directly by SetCurrentDataItem or by SetUserValue, which
 * converts the input, stores it, passes it to the base as a DateTime and raises a change notice
 * for Value.
 */
using System;
using SOLRELIO.Common;
using SOLRELIO.Network;
using SOLRELIO.Util;
using SOLRELIO.Localization;
namespace SOLRELIO.Data
{
    public class DateDataItem : DataItem
    {
        DateTime currentDate;
        string _Format = string.Empty;
        public DateDataItem(VariableDefinition dataItemDefinition, IDevice device, IResourceProvider stringProvider)
            : base (dataItemDefinition, device, stringProvider)
        {
            _Format = dataItemDefinition.FormatString;
        }
        public void SetCurrentDataItem(DateTime date)
        {
            currentDate = date;
        }
        public override string GetFormatedText()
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
                    // Zero shows None; other values count seconds from 1 January 1996, so 3600
                    // gives 1 am on that day, and an empty format string yields an empty result.
                    if (Convert.ToInt32(Value) == 0)
                        return "None";

                    DateTime time = new DateTime(1996, 1, 1);
                    DateTime date = new DateTime(timespan.Ticks);
                    date = time + timespan;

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

        public DateTime GetCurrentDataItem()
        {
            return currentDate;
        }
        public override void SetUserValue(object value)
        {
            // Conversion happens first, so input that is not a date throws before the base value
            // or the notification is touched.
            currentDate = Convert.ToDateTime(value);
            base.SetUserValue(currentDate);
            OnPropertyChanged("Value");
        }

    }
}

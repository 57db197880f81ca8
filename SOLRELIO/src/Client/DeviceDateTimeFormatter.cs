namespace SOLRELIO.Client 
{
    using SOLRELIO.Util;

    using System;
    ///<summary>
    ///Class file for DeviceDateTimeFormatter
    ///</summary>
    public class DeviceDateTimeFormatter
    {
        /// <summary>
        /// Format Device Date to User Readable Format
        /// </summary>
        public int DayFormatter(Object devicedayValue)
        {
			Guard.ArgumentNotNull(devicedayValue, "devicedayValue");

            // A device day of 0 becomes 1 so that a DateTime can be built. Other values pass
            // through unchecked.
            int day = 1;
            int deviceDay = Convert.ToInt32(devicedayValue);
            if (deviceDay == 0)
                day = 1;
            else
                day = deviceDay;
            return day;
        }
        /// <summary>
        /// Format Device month to User Readable Format
        /// </summary>
        public int MonthFormatter(Object deviceMonthValue)
        {
			Guard.ArgumentNotNull(deviceMonthValue, "deviceMonthValue");

            // A device month of 0 becomes 1 in the same way as the day.
            int month = 1;
            int deviceMonth = Convert.ToInt32(deviceMonthValue); ;
            if (deviceMonth == 0)
                month = 1;
            else
                month = deviceMonth;

            return month;
        }
        /// <summary>
        /// Format DeviceYear to User Readable Format 
        /// </summary>
        public int YearFormatter(Object deviceYearValue)
        {
			Guard.ArgumentNotNull(deviceYearValue, "deviceYearValue");

            // The device year is an offset from 1900, so 122 gives 2022.
            int cyear = Convert.ToInt32(deviceYearValue);
            int year = 1900;
            year += cyear;
            return year;
        }
        /// <summary>
        /// Format Device Month.Year to User Readable Format
        /// </summary>
        public DateTime MonthYearFormatter(Object deviceMonthYearValue)
        {
			Guard.ArgumentNotNull(deviceMonthYearValue, "deviceMonthYearValue");

            int MonthYear = Convert.ToInt32(deviceMonthYearValue);
            int day = 1;
            int month = 1,year = 1900;
            // Month sits in bits 8 to 15 and the year offset in bits 0 to 7. For example, 0x0C7A
            // gives December 2022. A month of 0 or above 12 throws ArgumentOutOfRangeException
            // from DateTime.
            month = (MonthYear & 0x0000FF00) >> 8;
            year += MonthYear & 0x000000FF;
            DateTime currentDateTime = new DateTime(year, month, day);
            return currentDateTime;

        }
        /// <summary>
        /// Devicevalue down Casting for Year 
        /// </summary>
        public int DownCastYearFormatter(Object modifiedYearValue)
        {
			Guard.ArgumentNotNull(modifiedYearValue, "modifiedYearValue");

			int formatedValue = 0;
			int year = Convert.ToInt32(modifiedYearValue);
            int baseYear = 1900;
            // Inverse of YearFormatter: 2022 gives 122.
            formatedValue = year - baseYear;

            return formatedValue;
        }
        /// <summary>
        /// Deivevalue Down Cast for Month.Year
        /// </summary>
        public int DownCastMonthYearFormatter(DateTime modifiedDateValue)
        {
			Guard.ArgumentNotNull(modifiedDateValue, "modifiedDateValue");

            int monthFormat = 0;
            // Inverse of MonthYearFormatter: December 2022 gives (12 << 8) + 122 = 3194, which is
            // 0x0C7A. Years outside 1900 to 2155 spill out of the low byte into the month bits.
            int deviceMonth = modifiedDateValue.Month << 8;
            int baseYear = 1900;
            int deviceYear = modifiedDateValue.Year - baseYear;
            monthFormat = deviceMonth + deviceYear;
            return monthFormat;
        }
        /// <summary>
        /// Device value conversion for Date Time Format
        /// </summary>
        public string DateTimeHoursFormat(Object itemValue)
        {
            // Convert.ToInt64 of null is 0, so null and non-positive values both give an empty
            // string.
            if (Convert.ToInt64(itemValue) > 0 && itemValue != null)
            {
                string dateTime = string.Empty;
                DateTime formattedDateTime = DateTimeFormat(itemValue);
                // Month names follow the current culture, for example "5-March-21 14:07:09".
                dateTime = string.Format("{0:d-MMMM-yy HH:mm:ss}", formattedDateTime);
                return dateTime;
            }
            else
            {
                return string.Empty;
            }

        }
        /// <summary>
        /// Converts the value of date and time into the readable format of the device
        /// </summary>
        /// <param name="formateditemValue">value read from the Device</param>
        /// <returns>Datetime value</returns>
        public DateTime DateTimeFormat(Object formateditemValue)
        {
			Guard.ArgumentNotNull(formateditemValue, "formateditemValue");

            // Counts seconds from 1996-01-01 00:00:00. For example, 126230400, which is 1461 days,
            // gives 2000-01-01.
            long totalSec = Convert.ToInt64(formateditemValue);
            int[] daysInMonth = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };


            int sec = (int)(totalSec % 60);
            totalSec /= 60;

            int min = (int)(totalSec % 60);
            totalSec /= 60;

            int hour = (int)(totalSec % 24);
            totalSec /= 24;  // totalSec is now the days;

            // Days are split into 4-year blocks of 1461 days. Each block starts on a leap year of
            // 366 days.
            int year = (int)(1996 + (totalSec / 1461) * 4);
            totalSec %= 1461;

            if (totalSec >= 366)
            {
                totalSec -= 366;
                year++;
                year += (int)(totalSec / 365);
                totalSec %= 365;
            }

            // Counts every fourth year as a leap year.
            if ((year & 3) == 0) 			// If year is a leap year
                daysInMonth[1]++;			// inc. days in February

            int mon = 1;
            // Subtracts whole months until the remaining days fit; the remainder is the 0-based
            // day of the month.
            for (mon = 1; ; mon++)
                if (daysInMonth[mon - 1] > totalSec)
                    break;
                else
                    totalSec -= daysInMonth[mon - 1];

            int day = (int)totalSec + 1;		// totalSec is now the day number;

            DateTime dateTime = new DateTime(year, mon, day, hour, min, sec);
            return dateTime;
        }
    }
}

/*
 * Holds a HART date and time, either as separate parts or as a single display string. The
 * index/date/time constructor parses the time text, joins it with the date's day and formats the
 * result into Value, which raises a change notification. The string-only constructor sets just
 * Value, so Date and Time keep their defaults and Index stays -1. The Kp and Tv values are plain
 * storage that neither constructor sets.
 */
using System;
using SOLRELIO.Core;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Class to manage hart date time
    /// </summary>
    public class HartDateTime : DPIBase
    {
        private DateTime _Date;
        public DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                _Date = value;
            }
        }
        
        private TimeSpan _Time;
        public TimeSpan Time
        {
            get
            {
                return _Time;
            }
            set
            {
                _Time = value;
            }
        }

        private string _Value;
        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// -1 marks an object with no index, which is what the string constructor leaves in place.
        /// </summary>
        int _Index = -1;
        public int Index { get { return _Index; } set { _Index = value; } }

        private double kpUp;
        public double KpUp
        {
          get { return kpUp; }
          set { kpUp = value; }
        }
      
        private double kpDown;
        public double KpDown
        {
          get { return kpDown; }
          set { kpDown = value; }
        }
      
        private double tvUp;
        public double TvUp
        {
          get { return tvUp; }
          set { tvUp = value; }
        }
      
        private double tvDown;
        public double TvDown
        {
          get { return tvDown; }
          set { tvDown = value; }
        }
      
        /// <summary>
        /// parameterized constructor for Hart Data object
        /// </summary>
        /// <param name="index">index value</param>
        /// <param name="date">Hart date</param>
        /// <param name="time">Hart time</param>
        public HartDateTime(int index, DateTime date, string time)
        {
            this.Index = index;
            this.Date = date;
            // If the text does not parse (for example "abc"), TryParse sets _Time to zero, so
            // Value shows midnight on the given date.
            TimeSpan.TryParse(time, out this._Time);
            // Only hours, minutes and seconds are used: "14:30:05" gives the date's day at
            // 14:30:05, while any day part or milliseconds in the TimeSpan are dropped. Formatting
            // follows the current culture.
            this.Value = new DateTime(date.Year, date.Month, date.Day, this._Time.Hours, this._Time.Minutes, this._Time.Seconds).ToString();
        }

        /// <summary>
        /// Constructor for HARTDateTime
        /// </summary>
        /// <param name="value">string value</param>
        public HartDateTime(string value)
        {
            this.Value = value;
        }
    }
}

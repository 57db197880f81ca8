/*
 * Holds one HART time entry: an index, a date, a time of day, a display string and four double
 * values. Only the Value setter raises PropertyChanged, so bindings to the other properties show
 * only the values present when they were first read. The index-based constructor builds Value from
 * the date and a parsed time string. The string constructor sets only Value, leaving Index at -1
 * and Date and Time at their defaults. Dispose does nothing beyond suppressing finalization, and
 * subclasses can override Dispose(bool).
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace ZALREVAN_UIP.Control
{
    public class HartDateTime : INotifyPropertyChanged, IDisposable
    {
        #region Private Member variabels

        /// <summary>
        /// Starts at -1 and is changed only by the first constructor or the setter.
        /// </summary>
        private int _Index = -1;
        private DateTime _Date;
        private TimeSpan _Time;
        private string _Value;

        #endregion

        #region Public Member variabels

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

        public int Index
        {
            get
            {
                return _Index;
            }
            set
            {
                _Index = value;
            }
        }

        public double KpUp
        {
            get;
            set;
        }

        public double KpDown
        {
            get;
            set;
        }

        public double TvUp
        {
            get;
            set;
        }

        public double TvDown
        {
            get;
            set;
        }

        #endregion

        #region Public Constructors

        /// <summary>
        /// Value is the date combined with the hours, minutes and seconds of the parsed time, so
        /// milliseconds and any days part are dropped.
        /// </summary>
        public HartDateTime(int index, DateTime date, string time)
        {
            this.Index = index;
            this.Date = date;

            // If parsing fails, TryParse leaves _Time at zero, so Value shows midnight of the
            // given date. For example, "abc" yields 00:00:00.
            TimeSpan.TryParse(time, out _Time);
            // ToString() with no format uses the current culture, so the text differs between
            // machines.
            this.Value = new DateTime(date.Year, date.Month, date.Day,
                                        _Time.Hours,
                                        _Time.Minutes,
                                        _Time.Seconds).ToString();
        }

        public HartDateTime(string value)
        {
            this.Value = value;
        }

        #endregion

        #region INotifyPropertyChanged

        protected PropertyChangedEventHandler _PropertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _PropertyChanged += value; }
            remove { _PropertyChanged -= value; }
        }

        protected void OnPropertyChanged(string info)
        {
            if (_PropertyChanged != null)
                _PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        #endregion

        #region Dispose

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion
    }
}

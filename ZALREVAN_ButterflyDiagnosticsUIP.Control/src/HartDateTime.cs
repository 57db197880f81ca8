/*
 * Pairs a date and a time of day into one display string, together with an index and four KP/TV
 * values. The first constructor parses the time text and builds Value from the date's day plus the
 * parsed hours, minutes and seconds. The second constructor takes a ready-made string. Only Value
 * raises PropertyChanged. The class repeats the event and dispose pattern of INotifyBaseClass
 * instead of deriving from it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALREVAN_ButterflyDiagnosticsUIP.Control
{
    public class HartDateTime : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Stays -1 when the string-only constructor is used.
        /// </summary>
        private int _Index = -1;
        private string _Value;
        public DateTime Date { get; set; }
        public TimeSpan Time { get; set; }
        public string Value
        {
            get { return _Value; }
            set { _Value = value; OnPropertyChanged("Value"); }
        }

        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        public double KpUp { get; set; }
        public double KpDown { get; set; }
        public double TvUp { get; set; }
        public double TvDown { get; set; }

        public HartDateTime(int index, DateTime date, string time)
        {
            Index = index;
            Date = date;
            // The parse result is ignored, so unparsable text leaves ts at TimeSpan.Zero and the
            // time becomes midnight.
            TimeSpan.TryParse(time, out TimeSpan ts);
            this.Time = ts;
            // Days and milliseconds of ts are dropped; "1.02:00:30" yields 02:00:30 on the same
            // date. ToString uses the current culture's format.
            Value = new DateTime(date.Year, date.Month, date.Day, ts.Hours, ts.Minutes, ts.Seconds).ToString();
        }

        public HartDateTime(string value)
        {
            Value = value;
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                _PropertyChanged += value;
            }
            remove
            {
                _PropertyChanged -= value;
            }
        }

        protected PropertyChangedEventHandler _PropertyChanged;

        protected void OnPropertyChanged(string info)
        {
            _PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empty because nothing is held that needs releasing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {

        }
    }

}

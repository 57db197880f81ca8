/*
 * Holds eight numeric values for the UI to bind to: a current and an archived reading for each of
 * KP up, KP down, TV up and TV down. Every setter stores the value and then raises PropertyChanged
 * through the inherited OnPropertyChanged, so bound views refresh. The setters do not compare old
 * and new values, so assigning an unchanged value still raises the event.
 */
using System.Runtime.CompilerServices;
namespace ZALREVAN_ButterflyDiagnosticsUIP.Control
{
    public class ButterFlyDiagnosticsData : INotifyBaseClass
    {
        /// <summary>
        /// Current readings; the four archived fields below mirror them one to one.
        /// </summary>
        private double _KPUpValue;
        private double _KPDownValue;
        private double _TVUpValue;
        private double _TVDownValue;
        private double _KPUpArchivedValue;
        private double _KPDownArchivedValue;
        private double _TVUpArchivedValue;
        private double _TVDownArchivedValue;

        public double KPUpValue
        {
            get { return _KPUpValue; }
            // The string passed must equal the property name exactly, because a misspelt name
            // compiles but leaves bound views stale.
            set { _KPUpValue = value; OnPropertyChanged("KPUpValue"); }
        }
        public double KPDownValue
        {
            get { return _KPDownValue; }
            set { _KPDownValue = value; OnPropertyChanged("KPDownValue"); }
        }
        public double TVUpValue
        {
            get { return _TVUpValue; }
            set { _TVUpValue = value; OnPropertyChanged("TVUpValue"); }
        }
        public double TVDownValue
        {
            get { return _TVDownValue; }
            set { _TVDownValue = value; OnPropertyChanged("TVDownValue"); }
        }
        public double KPUpArchivedValue
        {
            get { return _KPUpArchivedValue; }
            set { _KPUpArchivedValue = value; OnPropertyChanged("KPUpArchivedValue"); }
        }
        public double KPDownArchivedValue
        {
            get { return _KPDownArchivedValue; }
            set { _KPDownArchivedValue = value; OnPropertyChanged("KPDownArchivedValue"); }
        }
        public double TVUpArchivedValue
        {
            get { return _TVUpArchivedValue; }
            set { _TVUpArchivedValue = value; OnPropertyChanged("TVUpArchivedValue"); }
        }
        public double TVDownArchivedValue
        {
            get { return _TVDownArchivedValue; }
            set { _TVDownArchivedValue = value; OnPropertyChanged("TVDownArchivedValue"); }
        }
    }
}

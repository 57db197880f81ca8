/*
 * Holds the current and archived up and down values for KP and TV for data binding. Each is a
 * plain double property that raises change notification with its own name when set.
 */
using SOLRELIO.Core;

namespace IXVAVAN.ZALREVAN.UIP
{
    public class ButterFlyDiagnosticsData : DPIBase
    {
        /// <summary>
        /// Current values; like every field here they start at 0.0 until a caller sets them.
        /// </summary>
        double _KPUpValue;
        double _KPDownValue;
        double _TVUpValue;
        double _TVDownValue;
        /// <summary>
        /// Archived counterparts stored independently: setting a current value never touches its
        /// archived one.
        /// </summary>
        double _KPUpArchivedValue;
        double _KPDownArchivedValue;
        double _TVUpArchivedValue;
        double _TVDownArchivedValue;

        public double KPUpValue
        {
            get
            {
                return _KPUpValue;
            }
            set
            {
                // The setter notifies on every assignment, even when the new value equals the old
                // one, and the same holds for all eight properties.
                _KPUpValue = value;
                OnPropertyChanged("KPUpValue");
            }
        }
        public double KPDownValue
        {
            get
            {
                return _KPDownValue;
            }
            set
            {
                _KPDownValue = value;
                OnPropertyChanged("KPDownValue");
            }
        }
        public double TVUpValue
        {
            get
            {
                return _TVUpValue;
            }
            set
            {
                _TVUpValue = value;
                OnPropertyChanged("TVUpValue");
            }
        }
        public double TVDownValue
        {
            get
            {
                return _TVDownValue;
            }
            set
            {
                _TVDownValue = value;
                OnPropertyChanged("TVDownValue");
            }
        }
        public double KPUpArchivedValue
        {
            get
            {
                return _KPUpArchivedValue;
            }
            set
            {
                // Archived values change only through these setters; nothing in this class copies
                // current values into them.
                _KPUpArchivedValue = value;
                OnPropertyChanged("KPUpArchivedValue");
            }
        }
        public double KPDownArchivedValue
        {
            get
            {
                return _KPDownArchivedValue;
            }
            set
            {
                _KPDownArchivedValue = value;
                OnPropertyChanged("KPDownArchivedValue");
            }
        }
        public double TVUpArchivedValue
        {
            get
            {
                return _TVUpArchivedValue;
            }
            set
            {
                _TVUpArchivedValue = value;
                OnPropertyChanged("TVUpArchivedValue");
            }
        }
        public double TVDownArchivedValue
        {
            get
            {
                return _TVDownArchivedValue;
            }
            set
            {
                _TVDownArchivedValue = value;
                OnPropertyChanged("TVDownArchivedValue");
            }
        }
    }
}

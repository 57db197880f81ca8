/*
 * Tracks one test in a test list: its label, name, numeric value, progress text, completion and
 * selection flags, and two text data items. Every setter except Label and Name raises
 * PropertyChanged, so changing those two after binding does not refresh the view. Value and
 * ProgressInformation each raise notifications for both names, so a view showing either refreshes
 * together. Neither value is computed from the other.
 */
namespace ZALREVAN_UIP.Control
{
    //**************Test Items used to Handle the Tests Events*******************************
    public class TestItem : INotifyBaseClass
    {
        private string _Label;
        private double _Value;
        private string _Name;
        private string _ProgressInformation;
        private bool _IsCompleted;
        private bool _IsSeleted;
        private string _TestResultDataItem;
        private string _TestProgressDataItem;

        public string Label
        {
            get
            {
                return _Label;
            }
            set
            {
                _Label = value;
            }
        }

        /// <summary>
        /// Also notifies ProgressInformation, so a view that displays progress text refreshes when
        /// the number changes, even if the text itself was not reassigned.
        /// </summary>
        public double Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
                OnPropertyChanged("Value");
                OnPropertyChanged("ProgressInformation");
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        /// <summary>
        /// Also notifies Value, which mirrors the Value setter, so either change refreshes both
        /// bindings.
        /// </summary>
        public string ProgressInformation
        {
            get
            {
                return _ProgressInformation;
            }
            set
            {
                _ProgressInformation = value;
                OnPropertyChanged("ProgressInformation");
                OnPropertyChanged("Value");
            }
        }

        public bool IsCompleted
        {
            get
            {
                return _IsCompleted;
            }
            set
            {
                _IsCompleted = value;
                OnPropertyChanged("IsCompleted");
            }
        }

        /// <summary>
        /// The notification string is spelled like the property, so bindings to IsSeleted receive
        /// it.
        /// </summary>
        public bool IsSeleted
        {
            get
            {
                return _IsSeleted;
            }
            set
            {
                _IsSeleted = value;
                OnPropertyChanged("IsSeleted");
            }
        }

        public string TestResultDataItem
        {
            get
            {
                return _TestResultDataItem;
            }
            set
            {
                _TestResultDataItem = value;
                OnPropertyChanged("TestResultDataItem");
            }
        }

        public string TestProgressDataItem
        {
            get
            {
                return _TestProgressDataItem;
            }
            set
            {
                _TestProgressDataItem = value;
                OnPropertyChanged("TestProgressDataItem");
            }
        }
    }
}

using SOLRELIO.Core;
using SOLRELIO.Data;


namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// One automatic test row. Label, Name, TestResultDataItem and TestProgressDataItem raise no
    /// change notification, so bindings see only values present when they first read them.
    /// </summary>
    public class TestItem : DPIBase
    {
        private string _Label;

        public string Label
        {
            get { return _Label; }
            set { _Label = value; }
        }
        private double _Value;

        public double Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                OnPropertyChanged("Value");
                // The two setters raise notifications for each other without setting each other's
                // field, so there is no loop.
                OnPropertyChanged("ProgressInformation"); 
                //when Step Counter goes to zero, progress information has to be displayed.
                //But test result is still showing in progress bar , through databinding.
                //So OnpropertyChange is required to call converter.
            }
        }
        private string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        /// <summary>
        /// Setting this also refreshes bindings on Value, so a converter bound to Value re-runs
        /// when the text changes.
        /// </summary>
        private string _ProgressInformation;
        public string ProgressInformation
        {
            get { return _ProgressInformation; }
            set { _ProgressInformation = value; OnPropertyChanged("ProgressInformation"); 
            OnPropertyChanged("Value");
            //when Step Counter goes to zero, progress information has to be displayed.
            //But test result is still showing in progress bar , through databinding.
            //So OnpropertyChange is required to call converter.
            }
        }
        private bool _IsCompleted;

        public bool IsCompleted
        {
            get { return _IsCompleted; }
            set { _IsCompleted = value; OnPropertyChanged("IsCompleted"); }
        }

        /// <summary>
        /// Starts unselected. Setting it notifies bound check boxes.
        /// </summary>
        private bool _IsSeleted = false;

        public bool IsSeleted
        {
            get { return _IsSeleted; }
            set { _IsSeleted = value; OnPropertyChanged("IsSeleted"); }
        }
        private EnumDataItem _TestResultDataItem;
        public EnumDataItem TestResultDataItem
        {
            get { return _TestResultDataItem; }
            set { _TestResultDataItem = value; }
        }
        private EnumDataItem _TestProgressDataItem;
        public EnumDataItem TestProgressDataItem
        {
            get { return _TestProgressDataItem; }
            set { _TestProgressDataItem = value; }
        }
    }
}

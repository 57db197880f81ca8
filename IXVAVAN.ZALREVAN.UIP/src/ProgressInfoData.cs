/*
 * Holds progress state for binding: a percentage string, the text derived from it, a status string
 * and an indeterminate flag, each setter raising change notification.
 */
using SOLRELIO.Core;
using System.Windows.Threading;


namespace IXVAVAN.ZALREVAN.UIP
{
    public class ProgressInfoData : DPIBase
    {
        public string ProgressText
        {
            get { return _ProgressText; }
            set
            {
                _ProgressText = value;
                OnPropertyChanged("ProgressText");
            }
        }
        string _ProgressText = string.Empty;
        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
                // Setting Value also rewrites ProgressText, so ProgressText notifies before Value
                // does; "45" gives "45 %" and an empty string gives " %".
                ProgressText = _Value + " %";
                OnPropertyChanged("Value");
            }
        }
        string _Value = string.Empty;
        public string ProgressStatus
        {
            get
            {
                return _ProgressStatus;
            }
            set
            {
                _ProgressStatus = value;
                OnPropertyChanged("ProgressStatus");
            }
        }
        string _ProgressStatus = string.Empty;
        /// <summary>
        /// Starts false, and the string fields start empty rather than null.
        /// </summary>
        bool _IsIndeterminate = false;
        public bool IsIndeterminate
        {
            get
            {
                return _IsIndeterminate;
            }
            set
            {
                _IsIndeterminate = value;
                OnPropertyChanged("IsIndeterminate");
            }
        }
    }
}

/*
 * Holds one X and Y pair of doubles, both starting at 0, whose setters raise change notification
 * with the property's own name on every assignment.
 */
using SOLRELIO.Core;

namespace IXVAVAN.ZALREVAN.UIP
{
    public class SpeedOverPositionData : DPIBase
    {
        double _XAxis = 0;
        double _YAxis = 0;
        public double XAxis
        {
            get
            {
                return _XAxis;
            }
            set
            {
                _XAxis = value;
                OnPropertyChanged("XAxis");
            }
        }
        public double YAxis
        {
            get
            {
                return _YAxis;
            }
            set
            {
                _YAxis = value;
                OnPropertyChanged("YAxis");
            }
        }
    }
}

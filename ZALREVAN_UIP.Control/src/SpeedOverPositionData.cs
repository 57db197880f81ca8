/*
 * One point of a speed-over-position curve, holding a numeric X value and Y value. Each setter
 * notifies bound views under its own property name. Neither value is checked or derived.
 */
namespace ZALREVAN_UIP.Control
{
    public class SpeedOverPositionData : INotifyBaseClass
    {
        #region Private member variables

        private double _XAxis;
        private double _YAxis;

        #endregion // Private member variables

        public double XAxis
        {
            get
            {
                return this._XAxis;
            }

            set
            {
                this._XAxis = value;
                OnPropertyChanged("XAxis");
            }
        }

        public double YAxis
        {
            get
            {
                return this._YAxis;
            }

            set
            {
                this._YAxis = value;
                OnPropertyChanged("YAxis");
            }
        }
    }  
}

/*
 * One sample of a position trend: a text X-axis value paired with the measured position and a
 * reference position. Each setter raises PropertyChanged with its property's name, so a view bound
 * to a sample updates when any of the three changes.
 */
namespace ZALREVAN_UIP.Control
{
    public class PositionTrendData : INotifyBaseClass
    {
        #region Private Member variables

        /// <summary>
        /// Kept as text rather than a number, so the X-axis holds whatever label the caller
        /// formats.
        /// </summary>
        private string _XAxisValue;
        private double _Position;
        private double _ReferencePosition;

        #endregion

        public string XAxisValue
        {
            get
            {
                return _XAxisValue;
            }

            set
            {
                _XAxisValue = value;
                OnPropertyChanged("XAxisValue");
            }
        }
        
        public double Position
        {
            get
            {
                return _Position;
            }

            set
            {
                _Position = value;
                OnPropertyChanged("Position");
            }
        }

        public double ReferencePosition
        {
            get
            {
                return _ReferencePosition;
            }

            set
            {
                _ReferencePosition = value;
                OnPropertyChanged("ReferencePosition");
            }
        }
    }
}

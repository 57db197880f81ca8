/*
 * One sample of a pressure trend: a text X-axis value and two pressure output readings. Setters
 * raise PropertyChanged with names equal to the property names. Those names must stay in step with
 * any binding that refers to them by string.
 */
namespace ZALREVAN_UIP.Control
{
    public class PressureTrendData : INotifyBaseClass
    {
        #region Private Member variables

        private string _XAxisValue;        
        private double _PressureOutPutOne;
        private double _PressureOutPutTwo;        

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
        
        public double PressureOutPutOne
        {
            get
            {
                return _PressureOutPutOne;
            }

            set
            {
                _PressureOutPutOne = value;
                OnPropertyChanged("PressureOutPutOne");
            }
        }

        public double PressureOutPutTwo
        {
            get
            {
                return _PressureOutPutTwo;
            }

            set
            {
                _PressureOutPutTwo = value;
                OnPropertyChanged("PressureOutPutTwo");
            }
        }
    }
}

/*
 * One point of a valve signature plot: a numeric X-axis value with universal input, two pressure
 * outputs and supply pressure. Setters raise PropertyChanged with each property's name. The VS_*
 * constants in EDPConstants hold the text of these property names, so renaming a property here
 * leaves those constants naming a property that no longer exists.
 */
namespace ZALREVAN_UIP.Control
{
    public class ValveSignatureData : INotifyBaseClass
    {
        #region Private Member variables

        /// <summary>
        /// Its name equals EDPConstants.VS_POSITION, which is "XAxisValue".
        /// </summary>
        private double _XAxisValue;
        private double _UniversalInput;
        private double _PressureOutPutOne;
        private double _PressureOutPutTwo;
        private double _SupplyPressure;        

        #endregion

        public double XAxisValue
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

        public double UniversalInput
        {
            get
            {
                return _UniversalInput;
            }

            set
            {
                _UniversalInput = value;
                OnPropertyChanged("UniversalInput");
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

        public double SupplyPressure
        {
            get
            {
                return _SupplyPressure;
            }

            set
            {
                _SupplyPressure = value;
                OnPropertyChanged("SupplyPressure");
            }
        }
        
    }
}

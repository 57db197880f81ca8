/*
 * Holds one sample for binding: an X-axis value plus universal input, two pressure outputs and
 * supply pressure. All are doubles starting at 0, and their setters raise change notification with
 * the property's own name on every assignment.
 */
using SOLRELIO.Core;

namespace IXVAVAN.ZALREVAN.UIP
{
    public class ValveSignatureData : DPIBase
    {

        /// <summary>
        /// Each field backs the property of the same name without the underscore; nothing here
        /// relates the values to one another or checks their range.
        /// </summary>
        double _XAxisValue = 0;
        double _UniversalInput = 0;
        double _PressureOutPutOne = 0;
        double _PressureOutPutTwo = 0;
        double _SupplyPressure = 0;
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
                // The two pressure outputs are set independently, and setting one raises
                // notification only for itself.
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

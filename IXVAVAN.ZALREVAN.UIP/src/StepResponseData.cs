/*
 * Holds one sample for binding: an X-axis value plus eight further readings, all doubles starting
 * at 0. Every setter stores the value and raises change notification with the property's own name,
 * without checking whether the value changed.
 */
using SOLRELIO.Core;

namespace IXVAVAN.ZALREVAN.UIP
{
    public class StepResponseData : DPIBase
    {
        /// <summary>
        /// Each field backs the property of the same name without the leading underscore. None is
        /// derived from another, so Deviation is not computed here from Position and SetPoint.
        /// </summary>
        double _XAxisValue = 0;
        /// <summary>
        /// The four fields ending in Open are stored apart from the similarly named fields in
        /// ValveSignatureData; nothing links the two classes.
        /// </summary>
        double _UniversalInputOpen = 0;
        double _PressureOutPutOneOpen = 0;
        double _PressureOutPutTwoOpen = 0;
        double _SupplyPressureOpen = 0;
        double _Position = 0;
        double _SetPoint = 0;
        double _Deviation = 0;
        double _DifferentialPressure = 0;
        public double XAxisValue
        {
            get
            {
                return _XAxisValue;
            }
            set
            {
                // Notification fires on every assignment, so setting the same value again still
                // raises a change event.
                _XAxisValue = value;
                OnPropertyChanged("XAxisValue");
            }
        }
        public double UniversalInputOpen
        {
            get
            {
                return _UniversalInputOpen;
            }
            set
            {
                _UniversalInputOpen = value;
                OnPropertyChanged("UniversalInputOpen");
            }
        }
        public double PressureOutPutOneOpen
        {
            get
            {
                return _PressureOutPutOneOpen;
            }
            set
            {
                _PressureOutPutOneOpen = value;
                OnPropertyChanged("PressureOutPutOneOpen");
            }
        }
        public double PressureOutPutTwoOpen
        {
            get
            {
                return _PressureOutPutTwoOpen;
            }
            set
            {
                _PressureOutPutTwoOpen = value;
                OnPropertyChanged("PressureOutPutTwoOpen");
            }
        }
        public double SupplyPressureOpen
        {
            get
            {
                return _SupplyPressureOpen;
            }
            set
            {
                _SupplyPressureOpen = value;
                OnPropertyChanged("SupplyPressureOpen");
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
        public double SetPoint
        {
            get
            {
                return _SetPoint;
            }
            set
            {
                _SetPoint = value;
                OnPropertyChanged("SetPoint");
            }
        }
        public double Deviation
        {
            get
            {
                return _Deviation;
            }
            set
            {
                _Deviation = value;
                OnPropertyChanged("Deviation");
            }
        }
        public double DifferentialPressure
        {
            get
            {
                return _DifferentialPressure;
            }
            set
            {
                // Stored as given, not derived from the pressure outputs.
                _DifferentialPressure = value;
                OnPropertyChanged("DifferentialPressure");
            }
        }
    }
}

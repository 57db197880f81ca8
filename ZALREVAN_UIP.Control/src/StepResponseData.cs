/*
 * One sample of a step response test. It holds a numeric X-axis value and readings for universal
 * input, both pressure outputs and supply pressure, all suffixed Open. It also holds position, set
 * point, deviation and differential pressure. Every setter stores the given number and raises
 * PropertyChanged with the property name, and the class computes nothing itself.
 */
namespace ZALREVAN_UIP.Control
{
    public class StepResponseData : INotifyBaseClass
    {
        #region Private Member variables

        /// <summary>
        /// Unlike the trend samples, this X value is a double, not text.
        /// </summary>
        private double _XAxisValue;
        private double _UniversalInputOpen;
        private double _PressureOutPutOneOpen;
        private double _PressureOutPutTwoOpen;
        private double _SupplyPressureOpen;
        private double _Position;
        private double _SetPoint;
        private double _Deviation;
        private double _DifferentialPressure;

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

        /// <summary>
        /// Stored as set. It is not recomputed from SetPoint and Position, so changing either
        /// leaves this value as it was.
        /// </summary>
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

        /// <summary>
        /// Also only stored, and not derived from the pressure outputs. The caller must set it
        /// alongside them.
        /// </summary>
        public double DifferentialPressure
        {
            get
            {
                return _DifferentialPressure;
            }

            set
            {
                _DifferentialPressure = value;
                OnPropertyChanged("DifferentialPressure");
            }
        }
    }
}

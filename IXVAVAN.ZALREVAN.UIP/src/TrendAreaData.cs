/*
 * Holds one time-stamped point pairing position and set point for binding, each setter raising
 * change notification with the property's own name.
 */
using System;
using SOLRELIO.Core;

namespace IXVAVAN.ZALREVAN.UIP
{
    public class TrendAreaData : DPIBase
    {
        /// <summary>
        /// Not initialized, so it holds default(DateTime) until set, while the two doubles start at
        /// 0.
        /// </summary>
        DateTime _XAxisValue;
        double _Position = 0;
        double _SetPoint = 0;

        public DateTime XAxisValue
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
    }
}

namespace SOLRELIO.FDI
{
    using SOLRELIO.Common;

    /// <summary>
    /// This class represents a FDI device identity object it stores all the device information.
    /// </summary>
    /// <remarks>
    /// </remarks>
    public class FDIDeviceIdentity : DeviceIdentity
    {
        /// <summary>
        /// Gets or sets the sensor serial number.
        /// </summary>
        /// <value>
        /// The serial number of the sensor
        /// </value>
        public string SensorSerialNumber
        {
            get
            {
                // Values are kept as strings in the base indexer; the fail-safe getter is used so
                // a missing key does not throw.
                return GetFailSafeString("SensorSerialNumber");
            }

            set
            {
                this["SensorSerialNumber"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the long tag.
        /// </summary>
        /// <value>
        /// The device tag of the sensor
        /// </value>
        public string LongTag
        {
            get
            {
                return GetFailSafeString("LongTag");
            }

            set
            {
                this["LongTag"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the xmtr serial number.
        /// </summary>
        /// <value>
        /// The serial number of the transmitter
        /// </value>
        public string TransmitterSerialNumber
        {
            get
            {
                return GetFailSafeString("TransmitterSerialNumber");
            }

            set
            {
                this["TransmitterSerialNumber"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the DPI 620 series supported Sensor Model (Modules Used).
        /// </summary>
        /// <value>
        /// Sensor Model information Ex:620P/620D
        /// </value>
        public string SensorModel
        {
            get
            {
                return GetFailSafeString("SensorModel");
            }

            set
            {
                this["SensorModel"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the feature key.
        /// </summary>
        /// <value>
        /// Feature Key
        /// </value>
        public int FeatureKey
        {
            get
            {
                // The key name differs from the property name, so reads and writes must both use
                // "FEATURE_KEY".
                return GetValueAsInteger("FEATURE_KEY");
            }

            set
            {
                // The integer is stored as its decimal string, as the base store holds strings.
                this["FEATURE_KEY"] = System.Convert.ToString(value);
            }
        }
    }
}

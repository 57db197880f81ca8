using System.Net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SOLRELIO.Util;
using SOLRELIO.Common;
using System.Diagnostics.CodeAnalysis;

namespace SOLRELIO.Common
{
    /// <summary>
    /// Device identifier object.
    /// Use this object when looking up devices (described by DeviceType Object).
    /// Note, this object is a superset structure to DeviceType, and contains useful information for detection and runtime connection process.
    /// </summary>
    [Serializable]
    public class DeviceIdentity : NamedProperties
    {
        /// <summary>
        /// Splits the specified connection string.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <returns>Returns the device info split from the connection string.</returns>
        public static DeviceIdentity Split(string connectionString)
        {
            // A null or empty connection string is rejected by the guard.
            Guard.ArgumentNotNullOrEmptyString(connectionString, "connectionString");
            // The expected format is key=value pairs separated by ';'. For example,
            // "ADDRESS=6;DEVICE_TAG=XMTR" sets two keys.
            string[] splits = connectionString.Split(';');
            // The new identity already carries a fresh UID and the local host name, which are kept
            // unless the string supplies UID or HOST.
            DeviceIdentity deviceInfo = new DeviceIdentity();
            foreach (string split in splits)
            {
                string[] keyValue = split.Split('=');
                // Segments without '=', such as the empty one after a trailing ';', are skipped.
                // For "a=b=c" only "b" is stored, and a repeated key overwrites the earlier one.
                if (keyValue != null && keyValue.Length > 1)
                {
                    deviceInfo[keyValue[0]] = keyValue[1];
                }
            }
            return deviceInfo;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceIdentity"/> class.
        /// </summary>
        public DeviceIdentity()
        {
            this.Initialize();
        }

        /// <summary>
        /// Initializes the device identity object.
        /// </summary>
        private void Initialize()
        {
            this.HostName = Dns.GetHostName();
            this.UID = Guid.NewGuid(); //Assign a new Guid to the current device
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceIdentity"/> class.
        /// </summary>
        /// <param name="dictionary">The dictionary.</param>
        public DeviceIdentity(IDictionary<string, string> dictionary)
            : base(dictionary)
        {
            // Initialize runs after the base constructor copies the dictionary; any UID and
            // HOST already in the dictionary are restored afterwards.
            string storedUid = this.GetFailSafeString("UID");
            string storedHost = this.GetFailSafeString("HOST");
            this.Initialize();
            if (!string.IsNullOrEmpty(storedUid))
                this["UID"] = storedUid;
            if (!string.IsNullOrEmpty(storedHost))
                this["HOST"] = storedHost;
        }

        /// <summary>
        /// This UID is a unique identifier for the device.
        /// </summary>
        public Guid UID
        {
            // Text that does not parse as a Guid reads back as Guid.Empty.
            get { return this.GetValueAsGuid("UID"); }
            set { this["UID"] = value.ToString(); }
        }

        /// <summary>
        /// Device ID. Typically from Register-1, before all bits are adorned for multi-drop during multi-drop probe functions.
        /// </summary>
        public string DeviceID
        {
            get { return this.GetFailSafeString("DeviceID"); }
            set { this["DeviceID"] = value; }
        }

        /// <summary>
        /// Gets or sets the port ID if relevant.
        /// </summary>
        /// <example>Host Name:Port Number</example>
        /// <example>LOCALPC:4444</example>
        public string Port
        {
            get { return this.GetFailSafeString("PORT"); }
            set { this["PORT"] = value; }
        }

        /// <summary>
        /// Host name. Used by TCP/IP Ethernet protocol connections for exapmle
        /// </summary>
        public string HostName
        {
            get { return this.GetValueAsString("HOST"); }
            set { this["HOST"] = value; }
        }

        /// <summary>
        /// Pseudo Vendor ID. See VendorType.
        /// </summary>
        public int VendorCode
        {
            get { return this.GetValueAsInteger("VENDOR"); }
            set { this["VENDOR"] = Convert.ToString(value); }
        }

        /// <summary>
        /// Gets or sets the display name of this instance.
        /// </summary>
        /// <value>The display name.</value>
        public string DisplayName
        {
            get { return this.GetValueAsString("DisplayName"); }
            set { this["DisplayName"] = value; }
        }


        /// <summary>
        /// Device name, can be looked at like the legacy Identifier or Specialty_Tag
        /// </summary>
        public string DeviceName
        {
            get { return this.GetFailSafeString("DEVICE_NAME"); }
            set { this["DEVICE_NAME"] = value; }
        }

        /// <summary>
        /// Vendor name. EDP specific.
        /// </summary>
        /// <value>The name of the vendor.</value>
        public string VendorName
        {
            get { return this.GetValueAsString("VENDOR_NAME"); }
            set { this["VENDOR_NAME"] = value; }
        }

        /// <summary>
        /// Device type code, DTM.
        /// </summary>
        public int DeviceTypeCode
        {
            get { return this.GetValueAsInteger("DEVICE_TYPE_CODE"); }
            set { this["DEVICE_TYPE_CODE"] = Convert.ToString(value); }
        }

        /// <summary>
        /// Gets or sets the device tag.
        /// </summary>
        /// <value>The device tag.</value>
        public string DeviceTag
        {
            get { return this.GetFailSafeString("DEVICE_TAG"); }
            set { this["DEVICE_TAG"] = value; }
        }


        /// <summary>
        /// Software revision for this device.
        /// </summary>
        public int SoftwareRevision
        {
            get { return this.GetValueAsInteger("VERSION"); }
            set { this["VERSION"] = Convert.ToString(value); }
        }

        /// <summary>
        /// Gets or sets the software revision string.
        /// </summary>
        /// <value>The software revision string.</value>
        public string VersionText
        {
            get { return this.GetFailSafeString("VERSION_TEXT"); }
            set { this["VERSION_TEXT"] = value; }
        }

        /// <summary>
        /// Board type designator
        /// </summary>
        public int BoardType
        {
            get { return this.GetValueAsInteger("BoardType"); }
            set { this["BoardType"] = Convert.ToString(value); }
        }

        /// <summary>
        /// Device address, DA.
        /// </summary>
        public int Address
        {
            get { return this.GetValueAsInteger("ADDRESS"); }
            set { this["ADDRESS"] = Convert.ToString(value); }
        }

        /// <summary>
        /// Gets or sets the type of the connection.
        /// </summary>
        /// <value>The type of the connection.</value>
        public string ConnectionType
        {
            get { return this.GetFailSafeString("CONNECTION_TYPE"); }
            set { this["CONNECTION_TYPE"] = value; }
        }

        /// <summary>
        /// Gets or sets the device model.
        /// </summary>
        /// <value>The device model.</value>
        public string DeviceModel
        {
            get { return this.GetFailSafeString("DeviceModel"); }
            set { this["DeviceModel"] = value; }
        }

        /// <summary>
        /// Gets or sets the type of the device.
        /// </summary>
        /// <value>The type of the device.</value>
        public string DeviceType
        {
            get { return this.GetFailSafeString("DeviceType"); }
            set { this["DeviceType"] = value; }
        }


        /// <summary>
        /// Gets the formatted text.
        /// </summary>
        /// <value>The text.</value>
        /// <example>006: XMTR, 688</example>
        public string Text
        {
            get
            {
                string text = string.Empty;
                // A value of -1 is treated as unset. With Address 6, tag XMTR and type 688 the
                // text is "006: XMTR, 688"; if Address is -1, the "006: " prefix is omitted.
                text += this.Address == -1 ? string.Empty : this.Address.ToString("000");
                text += this.Address == -1 ? string.Empty : ": ";
                text += this.DeviceTag.ToString();
                text += this.DeviceTypeCode == -1 ? string.Empty : ", ";
                text += this.DeviceTypeCode == -1 ? string.Empty : this.DeviceTypeCode.ToString();

                if (!string.IsNullOrWhiteSpace(this.DeviceModel))
                    text += " (" + this.DeviceModel.ToString() + ")";

                return text;
            }
        }

        /// <summary>
        /// Whether the device is supported by the application.
        /// </summary>
        /// <value>The device is supported.</value>
        public bool IsSupported
        {
            get { return this.GetValueAsBoolean("ISSUPPORTED"); }
            set { this["ISSUPPORTED"] = Convert.ToString(value); }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "DPI.Util.Guard.CollectionNotNullOrEmpty<System.Collections.Generic.IDictionary`2<System.String,System.String>>(System.Collections.Generic.IDictionary`2<!!0,!!1>,System.String)", Justification = "Guard class not guaranteeing COM contracts.")]
        public static string ToString(DeviceIdentity namedProperties)
        {
            // The output is the same key=value; format that Split reads, for example "ADDRESS=6;".
            // Values containing ';' or '=' do not come back unchanged.
            Guard.CollectionNotNullOrEmpty(namedProperties, "namedProperties");
            StringBuilder stringBuilder = new StringBuilder();
            foreach (var namepair in namedProperties)
            {
                stringBuilder.Append(namepair.Key);
                stringBuilder.Append("=");
                stringBuilder.Append(namepair.Value);
                stringBuilder.Append(";");
            }

            return stringBuilder.ToString();
        }


        /// <summary>
        /// Gets the value as integer.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public int GetValueAsInteger(string key)
        {
            // Convert.ToInt32 returns 0 for a null string and throws FormatException for
            // non-numeric text.
            return Convert.ToInt32(this[key]);
        }

        /// <summary>
        /// Gets the value as boolean.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public bool GetValueAsBoolean(string key)
        {
            // Null text reads as false; text other than True or False throws FormatException.
            return Convert.ToBoolean(this[key]);
        }

        /// <summary>
        /// Gets the value as string.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public string GetValueAsString(string key)
        {
            return Convert.ToString(this[key]);
        }

        /// <summary>
        /// Gets the value as guid.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public Guid GetValueAsGuid(string key)
        {
            Guid myGuid;
            // When parsing fails, TryParse leaves the result as Guid.Empty, and that value is
            // returned.
            bool isGuid = Guid.TryParse(this[key], out myGuid);
            return myGuid;
        }


    }
}

/*
 * Shared constants for connection settings, user profile preferences, language codes, serial line
 * options, connection type identifiers, data type tags and widget kinds. Every member is a
 * compile-time constant, so the compiler copies its value into each calling assembly, and a
 * changed value reaches only callers that are rebuilt. The small classes hold no state; they only
 * group related values under one name.
 */
namespace SOLRELIO.Common
{
    using System;

    public class Constants
    {
        /// <summary>
        /// Name of the preference settings document. The constants after it are key names, mostly
        /// upper-case, though some values differ from their constant names, for example DEVICE_ID
        /// is "DeviceID" and VENDOR_CODE is "VENDOR".
        /// </summary>
        public const string PreferenceFileName = "PreferenceSetting.xml";
        public const string PORT = "PORT";
        public const string TYPE = "TYPE";
        public const string STOP_BITS = "STOP_BITS";
        public const string PARITY = "PARITY";
        public const string BAUD_RATE = "BAUDRATE";
        public const string ADDRESS = "ADDRESS";
        public const string IPADDRESS = "IPADDRESS";
        public const string START_IPADDRESS = "START_IPADDRESS";
        public const string END_IPADDRESS = "END_IPADDRESS";
        /// <summary>
        /// Has the same value as PORT, so the TCP port and the serial port setting read and write
        /// one shared key.
        /// </summary>
        public const string TCP_PORT = "PORT";
        public const string ADDRESS_SET = "ADDRESS_SET";
        public const string TOGGLES_RTS = "TOGGLES_RTS";
        public const string MASTER_TYPE = "MASTER_TYPE";
        public const string CONNECTION_TYPE = "CONNECTION_TYPE";
        public const string HOST = "HOST";
        public const string DEVICE_TAG = "DEVICE_TAG";
        public const string VENDOR_CODE = "VENDOR";
        public const string VERSION = "VERSION";
        public const string DEVICE_TYPE_CODE = "DEVICE_TYPE_CODE";
        public const string MAX_TIMEOUT = "MAX_TIMEOUT";
        public const string ESTIMATED_TIME = "ESTIMATED_TIME";
        public const string DEVICE_ID = "DeviceID";
        public const string DEVICE_NAME = "DEVICE_NAME";
        public const string VENDOR_NAME = "VENDOR_NAME";
        public const string VERSION_TEXT = "VERSION_TEXT";
        public const string FEATURE_KEY = "FEATURE_KEY";
        public const string NAME = "NAME";
        public const string MODE = "MODE";
        public const string BTDeviceName = "BT_DEVICE_NAME";
        public const string BTDeviceAddress = "BT_DEVICE_ADDRESS";
        public const string DELAY = "DELAY";
        public const string ISSUPPORTED = "ISSUPPORTED";

        //User profile settings constants
        public const string LANGUAGE = "Language";
        /// <summary>
        /// These profile keys are mixed case, unlike the upper-case connection keys above, so a
        /// case-sensitive lookup has to use them exactly as given.
        /// </summary>
        public const string INDICATORTYPE = "IndicatorType";
        public const string NETWORKTREESTATE = "NetworkTreeState";
        public const string SHOWONLYVENDERSUPPORTEDDEVICES = "ShowOnlyVendorSupportedDevices";
        public const string ISSERVICERUNNING = "IsServiceRunning";
        public const string PREFERENCESETTING = "PreferenceSetting";
        public const string PLACEHOLDERICON = "PlaceHolderIcon";

        //Language types
        public const Int32 ENGLISH = 1033;
        /// <summary>
        /// 1033 and 1041 are the Windows locale identifiers for US English and Japanese, the same
        /// numbers CultureInfo accepts as culture IDs.
        /// </summary>
        public const Int32 JAPAN = 1041;

        /// <summary>
        /// Unlike the keys above, this is user-facing English text for input that fails a mask
        /// check.
        /// </summary>
        public const string INVALID_DATA = "Character does not match input mask.";
    }

    /// <summary>
    /// Parity codes stored as plain integers; 0 to 4 follow the same order as
    /// System.IO.Ports.Parity, so a cast between the two keeps the meaning.
    /// </summary>
    public class ParityType
    {
        public const Int32 None = 0;
        public const Int32 Odd = 1;
        public const Int32 Even = 2;
        public const Int32 Mark = 3;
        public const Int32 Space = 4;
    }

    /// <summary>
    /// Stop bit codes stored as plain integers. They do not match System.IO.Ports.StopBits, where
    /// One is 1 and OnePointFive is 3, so converting between them needs an explicit mapping rather
    /// than a cast.
    /// </summary>
    public class StopBitsType
    {
        public const Int32 One = 0;
        public const Int32 OnePointFive = 1;
        public const Int32 Two = 2;
    }

    /// <summary>
    /// Connection type identifiers as dotted strings, whose prefixes group them by protocol family,
    /// such as modbus, hart, ni and dtm.
    /// </summary>
    public class ConnectionType
    {
        public const String RTU = "dpi.modbus.serial.rtu";
        public const String RTUSLAVE = "dpi.modbus.serial.rtuSlave";
        public const String TCP = "dpi.modbus.serial.tcp";
        public const String ASCII = "dpi.modbus.serial.ascii";
        public const String BEL202 = "dpi.hart.serial.bel202";
        public const String RS485 = "dpi.hart.serial.rs485";
        public const String NIFF = "dpi.ni.ff";
        public const String MTLMUX = "dpi.multiplexer.rs485";
        public const String AMS = "dpi.ams";
        public const String HARTDTM = "dpi.dtm.hart";
        public const String FFDTM = "dpi.dtm.ff";
        public const String Bluetooth = "dpi.bluetooth";
        public const String OFFLINE = "dpi.modbus.serial.offline";
        public const String SIMULATON = "dpi.simulation";
    }

    /// <summary>
    /// Data type tags held as strings rather than as an enum; each value is the same text as its
    /// constant name.
    /// </summary>
    public class DataType
    {
        public const string Bool = "Bool";
        public const string Bit = "Bit";
        public const string Byte = "Byte";
        public const string Int8 = "Int8";
        public const string Int16 = "Int16";
        public const string Int24 = "Int24";
        public const string Int32 = "Int32";
        public const string Float = "Float";
        public const string Packed = "Packed";
        public const string ByteArray = "ByteArray";
        public const string String = "String";
        public const string Date = "Date";
        public const string UInt16 = "UInt16";
        public const string UInt24 = "UInt24";
        public const string UInt32 = "UInt32";
        public const string HexDecimal = "HexDecimal";
        public const string Time = "Time";
    }

    /// <summary>
    /// Two widget kind tags; each value is the same text as its constant name.
    /// </summary>
    public class WidgetType
    {
        public const string MethodWidget = "MethodWidget";
        public const string Widget = "Widget";
    }
}

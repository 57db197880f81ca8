/*
 * Holds shared string constants: a localization file path pattern whose {0} slot takes a language
 * folder, and four key names.
 */
namespace SOLRELIO.FDI
{
    public class AppConstants
    {
        public const string LOCALIZATION_FILE_PATH = @"AppData\Languages\{0}\Application.lang";
        public const string SENSOR_SERIAL_NUMBER = "SensorSerialNumber";
        public const string LONG_TAG = "LongTag";
        public const string TRANSMITTER_SERIAL_NUMBER = "TransmitterSerialNumber";
        public const string SENSOR_MODEL = "SensorModel";
    }
}

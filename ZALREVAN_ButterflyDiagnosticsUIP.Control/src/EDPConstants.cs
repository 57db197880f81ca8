/*
 * Gathers the shared constants for this assembly: graph image paths, date format patterns, time
 * spans, zoom levels, and the names of the valve signature series. Being const and internal, they
 * are usable only inside this assembly, and their values are fixed into each use when it is
 * compiled.
 */
namespace ZALREVAN_ButterflyDiagnosticsUIP.Control
{
    /// <summary>
    /// EDP Constants class has UI IP constants
    /// </summary>
    public class EDPConstants
    {
        internal const string VALVE_SIGN_IMAGE_PATH = @"\AppData\Images\ValveSiagnatureGraph.jpg";
        internal const string STEP_RESP_IMAGE_PATH = @"\AppData\Images\StepResponseGraph.jpg";
        internal const string SPEED_OVER_IMAGE_PATH = @"\AppData\Images\SpeedResponseGraph.jpg";

        /// <summary>
        /// Standard .NET custom date patterns; for example, "HH:mm:ss fff" renders 14:05:09.123 as
        /// "14:05:09 123". DATE_FMT_MIN uses the same pattern as DATE_FMT_SEC.
        /// </summary>
        internal const string DATE_FMT_MSEC = "HH:mm:ss fff";
        internal const string DATE_FMT_SEC = "HH:mm:ss";
        internal const string DATE_FMT_MIN = "HH:mm:ss";
        internal const string DATE_FMT_HOUR = "MMM-dd HH:mm";
        internal const string DATE_FMT_MONTH_DAY = "MMM-dd";
        internal const string DATE_FMT_MON_YEAR = "MMM-yyyy";
        internal const string DATE_FMT_MONTH = "dd/MM HH:mm:ss";
        internal const string DATE_FMT_YEAR_1 = "dd/MM/yy HH:mm:ss";
        internal const string DATE_FMT_YEAR = "dd/MM/yy HH:mm:ssfff";
        /// <summary>
        /// "d" is the standard short date specifier, so the output follows the current culture.
        /// </summary>
        internal const string DATE_FORMAT_CHAR = "d";

        internal const long MSECOND_ONE = 100;
        /// <summary>
        /// Most of these are spans in seconds; for example, HOUR is 60 * 60 = 3600, DAY is 24 *
        /// 3600 = 86400 and WEEK is 7 * 86400 = 604800.
        /// </summary>
        internal const long SECOND = 1;
        internal const long SECONDS_15 = 15;
        internal const long SECONDS_5 = 5;
        internal const long MINUTE = 60;
        internal const long MINUTE_5 = 300;
        internal const long MINUTE_10 = 1800;
        internal const long HOUR_5 = 18000;
        internal const long HOUR = 3600;
        internal const long DAY = 86400;
        internal const long WEEK = 604800;
        internal const long MONTH = 2592000;
        internal const long YEAR = 33696000;

        internal const double ZOOM_MSEC = 1000.0;
        /// <summary>
        /// Each zoom value from ZOOM_SEC onward equals the span constant one unit larger; for
        /// example, ZOOM_MINUTE 3600.0 matches HOUR and ZOOM_DAY 2592000.0 matches MONTH.
        /// </summary>
        internal const double ZOOM_SEC = 60.0;
        internal const double ZOOM_MINUTE = 3600.0;
        internal const double ZOOM_HOUR = 86400.0;
        internal const double ZOOM_DAY = 2592000.0;
        internal const double ZOOM_MONTH = 33696000.0;

        /// <summary>
        /// Ten percent as a fraction.
        /// </summary>
        internal const double TEN_PERCENTAGE = 0.1;
        /// <summary>
        /// Series names for valve signature data. Each open key shares its string with the matching
        /// close key; for example, VS_UIPOPEN and VS_UIPCLOSE are both "UniversalInput".
        /// </summary>
        internal const string VS_POSITION = "XAxisValue";
        internal const string VS_UIPOPEN = "UniversalInput";
        internal const string VS_POPONEOPEN = "PressureOutPutOne";
        internal const string VS_POPTWOOPEN = "PressureOutPutTwo";
        internal const string VS_SPOPEN = "SupplyPressure";
        internal const string VS_UIPCLOSE = "UniversalInput";
        internal const string VS_POPONECLOSE = "PressureOutPutOne";
        internal const string VS_POPTWOCLOSE = "PressureOutPutTwo";
        internal const string VS_SPCLOSE = "SupplyPressure";
        /// <summary>
        /// double.Epsilon is the smallest positive double, about 4.94e-324, so a tolerance check
        /// against it behaves almost like an exact comparison.
        /// </summary>
        internal const double EPSILON_DOUBLE = double.Epsilon;

    }
}

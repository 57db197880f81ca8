using System;

namespace ZALREVAN_UIP.Control
{
    /// <summary>
    /// Shared constants for the diagnostics charts. The strings must match file names and property
    /// names exactly, and the numbers are spans in seconds unless noted.
    /// </summary>
    public class EDPConstants
    {
        /// <summary>
        /// Each path starts with a backslash, so it is joined to a base folder by concatenation.
        /// Passed to Path.Combine as the second argument it would count as rooted and replace the
        /// base.
        /// </summary>
        internal const string VALVE_SIGN_IMAGE_PATH = "\\AppData\\Images\\ValveSiagnatureGraph.jpg";
        internal const string STEP_RESP_IMAGE_PATH = "\\AppData\\Images\\StepResponseGraph.jpg";
        internal const string SPEED_OVER_IMAGE_PATH = "\\AppData\\Images\\SpeedResponseGraph.jpg";


        //DateTime Value on the Y Axis(In EDS & HART)
        internal const string DATE_FMT_MSEC = "HH:mm:ss fff";
        /// <summary>
        /// Example: 14:05:09. The millisecond form adds " fff", giving 14:05:09 123.
        /// </summary>
        internal const string DATE_FMT_SEC = "HH:mm:ss";
        internal const string DATE_FMT_MIN = "HH:mm:ss";
        /// <summary>
        /// MMM is the abbreviated month name of the current culture, so the label text depends on
        /// the machine's language.
        /// </summary>
        internal const string DATE_FMT_HOUR = "MMM-dd HH:mm";
        internal const string DATE_FMT_MONTH_DAY = "MMM-dd";
        internal const string DATE_FMT_MON_YEAR = "MMM-yyyy";

        //DateTime Value on the Y Axis(In PST)
        internal const string DATE_FMT_MONTH = "dd/MM HH:mm:ss";

        /// <summary>
        /// The '/' in a .NET format string is replaced by the culture's date separator, so output
        /// is not always slash separated.
        /// </summary>
        internal const string DATE_FMT_YEAR_1 = "dd/MM/yy HH:mm:ss";

        /// <summary>
        /// No space between seconds and milliseconds, e.g. 03/07/24 14:05:09123.
        /// </summary>
        internal const string DATE_FMT_YEAR = "dd/MM/yy HH:mm:ssfff";

        /// <summary>
        /// On its own, "d" is the standard short date pattern of the current culture.
        /// </summary>
        internal const string DATE_FORMAT_CHAR = "d"; //Date time Format.

        //Time Duration between the Ticks in EDS
        internal const long MSECOND_ONE = 100;
        internal const long SECOND = 1; //1 second
        internal const long SECONDS_15 = 15; //15 second
        internal const long SECONDS_5 = 5; //5 second        
        internal const long MINUTE = 60; //60 seconds
        internal const long MINUTE_5 = 300; //5 minute
        internal const long MINUTE_10 = 1800; //1800 seconds
        internal const long HOUR_5 = 18000; //18000 seconds => 5 hours
        internal const long HOUR = 3600; //3600 seconds => 1 hour
        internal const long DAY = 86400; //86400 seconds => 1 day
        internal const long WEEK = 604800; //604800 seconds => 1 week
        internal const long MONTH = 2592000; //2592000 seconds => 30 days
        internal const long YEAR = 33696000; //33696000 seconds

        //Zoom Duration used to enable the zoom functionalty for the EDS
        internal const double ZOOM_MSEC = 1000; //1000 mseconds => 1 second
        internal const double ZOOM_SEC = 60; //60 seconds => 1 Min
        internal const double ZOOM_MINUTE = 3600; //3600 seconds => 1 hour
        internal const double ZOOM_HOUR = 86400; //86400 seconds => 1 day
        internal const double ZOOM_DAY = 2592000; //2592000 seconds => 30 days
        internal const double ZOOM_MONTH = 33696000; //33696000 seconds
        /// <summary>
        /// For example, 10 % of a 3600 second window is 360 seconds.
        /// </summary>
        internal const double TEN_PERCENTAGE = 0.1; //Ten % used when user move either forward/backward during ZOOM is enabled

        //Static constant for Valve Signature plot
        internal const string VS_POSITION = "XAxisValue";
        internal const string VS_UIPOPEN = "UniversalInput";
        internal const string VS_POPONEOPEN = "PressureOutPutOne";
        internal const string VS_POPTWOOPEN = "PressureOutPutTwo";
        internal const string VS_SPOPEN = "SupplyPressure";

        /// <summary>
        /// The close set uses the same member names as the open set. These strings do not say which
        /// curve a value belongs to.
        /// </summary>
        internal const string VS_UIPCLOSE = "UniversalInput";
        internal const string VS_POPONECLOSE = "PressureOutPutOne";
        internal const string VS_POPTWOCLOSE = "PressureOutPutTwo";
        internal const string VS_SPCLOSE = "SupplyPressure";

        /// <summary>
        /// Same value as double.Epsilon, the smallest positive double.
        /// </summary>
        internal const double EPSILON_DOUBLE = 4.9E-324;
    }
}

// Plain stand-in for the uFdiUIP framework, written from this project's callers (not the vendor's code):
// where a log message goes.
namespace uFdiUIP.DataTypes.Enums
{
    /// <summary>Where a log message goes.</summary>
    public enum LogType
    {
        /// <summary>Only to the log file.</summary>
        FileOnly,
    }
}

// Plain stand-in for the uFdiUIP framework, written from this project's callers (not the vendor's code):
// the logger of a plug-in.
using System.Diagnostics;
using uFdiUIP.DataTypes.Enums;

namespace uFdiUIP.Core.Log
{
    /// <summary>Writes a plug-in's log messages.</summary>
    public interface ILogger
    {
        /// <summary>Logs an error.</summary>
        /// <param name="message">The message.</param>
        void Error(string message);

        /// <summary>Logs an error to the given targets.</summary>
        /// <param name="message">The message.</param>
        /// <param name="logType">Where the message goes.</param>
        void Error(string message, LogType logType);

        /// <summary>Logs a message on entering a block.</summary>
        /// <param name="message">The message.</param>
        /// <param name="logType">Where the message goes.</param>
        void EnterBlockMessage(string message, LogType logType);
    }

    /// <summary>
    /// A logger named after the plug-in. The stand-in writes to System.Diagnostics.Trace; it reads
    /// no log configuration and writes no log directory.
    /// </summary>
    public class Logger : ILogger
    {
        private readonly string _Name;

        /// <summary>Creates the logger.</summary>
        /// <param name="name">Name of the plug-in, put before each message.</param>
        /// <param name="logDirectory">Directory of the log files (not used by the stand-in).</param>
        /// <param name="configFilePath">Path of the log configuration (not used by the stand-in).</param>
        public Logger(string name, string logDirectory, string configFilePath)
        {
            _Name = name;
        }

        /// <summary>Logs an error.</summary>
        public void Error(string message)
        {
            Trace.WriteLine(_Name + " ERROR " + message);
        }

        /// <summary>Logs an error (every log type goes to the trace).</summary>
        public void Error(string message, LogType logType)
        {
            Error(message);
        }

        /// <summary>Logs a message on entering a block.</summary>
        public void EnterBlockMessage(string message, LogType logType)
        {
            Trace.WriteLine(_Name + " ENTER " + message);
        }
    }
}

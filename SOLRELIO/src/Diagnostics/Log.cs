using System;
using NLog;

namespace SOLRELIO
{
    /// <summary>
    /// Static log used by every part of the program; writes through NLog.
    /// </summary>
    public static class Log
    {
        #region Members

        private static readonly Logger _Logger = LogManager.GetLogger("SOLRELIO");

        #endregion

        #region Methods

        /// <summary>Writes a debug message.</summary>
        public static void Debug(string message, Exception exception = null)
        {
            _Logger.Debug(exception, message);
        }

        /// <summary>Writes an information message.</summary>
        public static void Info(string message, Exception exception = null)
        {
            _Logger.Info(exception, message);
        }

        /// <summary>Writes an error message.</summary>
        public static void Error(string message, Exception exception = null)
        {
            _Logger.Error(exception, message);
        }

        /// <summary>Writes a fatal error message.</summary>
        public static void Fatal(string message, Exception exception = null)
        {
            _Logger.Fatal(exception, message);
        }

        /// <summary>Writes an error message.</summary>
        public static void WriteErrorMessage(string message, Exception exception = null)
        {
            Error(message, exception);
        }

        #endregion
    }
}

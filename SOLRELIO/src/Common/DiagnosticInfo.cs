using System;
using SOLRELIO.Util;
using SOLRELIO.Common;

namespace SOLRELIO.Common
{
    /// <summary>
    /// Class for diagnostic information
    /// </summary>
    public class DiagnosticInfo : IFormattable
    {
        #region Public Member Variables

        /// <summary>
        /// Gets or sets UID for the object
        /// </summary>
        private Guid UID
        {
            // The UID is private and set anew by every constructor, so each instance gets a fresh
            // GUID.
            get
            {
                return uid;
            }
            set
            {
                uid = value;
            }
        }

        /// <summary>
        /// Gets or sets PropertyString
        /// </summary>
        public string PropertyString
        {
            get
            {
                return propertyString;
            }
            set
            {
                propertyString = value;
            }
        }
      

        /// <summary>
        /// Gets or sets AdditionalInfo
        /// </summary>
        public string AdditionalInfo
        {
            get
            {
                return additionalInfo;
            }
            set
            {
                additionalInfo = value;
            }
        }

        /// <summary>
        /// Gets or sets InnerDiagnosticInfo
        /// </summary>
        public DiagnosticInfo InnerDiagnosticInfo
        {
            get
            {
                return innerDiagnosticInfo;
            }
            set
            {
                innerDiagnosticInfo = value;
            }
        }

        /// <summary>
        /// Gets or sets StatusCode
        /// </summary>
        public Common.StatusCode StatusCode
        {
            get
            {
                return statusCode;
            }
            set
            {
                statusCode = value;
            }
        }

        /// <summary>
        /// Gets or sets NamespaceUri
        /// </summary>
        public int NamespaceUri
        {
            get
            {
                return namespaceUri;
            }
            set
            {
                namespaceUri = value;
            }
        }

        /// <summary>
        /// Gets or sets SymbolicId
        /// </summary>
        public int SymbolicId
        {
            get
            {
                return symbolicId;
            }
            set
            {
                symbolicId = value;
            }
        }

        /// <summary>
        /// Gets or sets LocalizedText
        /// </summary>
        public int LocalizedText
        {
            get
            {
                return localizedText;
            }
            set
            {
                localizedText = value;
            }
        }

        /// <summary>
        /// Gets or sets data
        /// </summary>
        public object Data
        {
            get
            {
                return _Data;
            }
            set
            {
                _Data = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an instance of the Diagnostic info class.
        /// </summary>
        public DiagnosticInfo()
        {
            UID = Guid.NewGuid();
            // The default status is Good, so an instance built without arguments reports no error.
            StatusCode = Common.StatusCode.Good;
        }


        /// <summary>
        /// Initializes an instance of the Diagnostic info class.
        /// </summary>
        /// <param name="statusCode"> status code</param>
        /// <param name="nameSpaceUri">  name space uri</param>
        /// <param name="symbolicId"> symbolic id</param>
        public DiagnosticInfo(StatusCode statusCode, int nameSpaceUri, int symbolicId)
        {
            // This constructor and the int-based ones leave AdditionalInfo null.
            this.StatusCode = statusCode;
            NamespaceUri = nameSpaceUri;
            SymbolicId = symbolicId;
            UID = Guid.NewGuid();
        }

        /// <summary>
        /// Initializes an instance of the Diagnostic info class.
        /// </summary>
        /// <param name="statusCode"> status code</param>
        /// <param name="nameSpaceUri"> name space uri</param>
        /// <param name="symbolicId"> symbolic id</param>
        /// <param name="addtionalInfo"> additional info</param>
        public DiagnosticInfo(StatusCode statusCode, int nameSpaceUri, int symbolicId, string addtionalInfo)
        {
            this.AdditionalInfo = addtionalInfo;
            this.StatusCode = statusCode;
            NamespaceUri = nameSpaceUri;
            SymbolicId = symbolicId;
            UID = Guid.NewGuid();
        }

        /// <summary>
        /// Initializes an instance of the Diagnostic info class.
        /// </summary>
        /// <param name="statusCode"> status code</param>
        /// <param name="nameSpaceUri"> name space uri</param>
        /// <param name="symbolicId"> symbolic id</param>
        public DiagnosticInfo(int statusCode, int nameSpaceUri, int symbolicId)
        {
            // The integer is wrapped in a new StatusCode, so the meaning of the raw code depends
            // on StatusCode.
            StatusCode = new StatusCode(statusCode);
            NamespaceUri = nameSpaceUri;
            SymbolicId = symbolicId;
            UID = Guid.NewGuid();
        }

        /// <summary>
        /// Initializes an instance of the Diagnostic info class.
        /// </summary>
        /// <param name="statusCode"> status code</param>
        /// <param name="nameSpaceUri"> name space uri</param>
        /// <param name="symbolicId"> symbolic id</param>
        /// <param name="addtionalInfo"> additional info </param>
        public DiagnosticInfo(int statusCode, int nameSpaceUri, int symbolicId, string addtionalInfo)
        {
            StatusCode = new StatusCode(statusCode);
            NamespaceUri = nameSpaceUri;
            SymbolicId = symbolicId;
            AdditionalInfo = addtionalInfo;
            UID = Guid.NewGuid();
        }

        /// <summary>
        /// Initializes an instance of the Diagnostic info class.
        /// </summary>
        /// <param name="statusCode"> status code</param>
        public DiagnosticInfo(StatusCode statusCode)
        {
            this.StatusCode = statusCode;

            // Only error codes get a built message; for other codes AdditionalInfo stays null.
            if (Common.StatusCode.IsError(statusCode))
            {
                // The parts are joined with no separators or spaces between the labels and values.
                AdditionalInfo = "AppErrorCode : " + statusCode.Code + "Classification : "+ statusCode.Classification + "Message" +statusCode.Message + "SpecErrorCode" + statusCode.SpecErrorCode;
            }
            

            UID = Guid.NewGuid();
        }

        /// <summary>
        /// Initializes an instance of the Diagnostic info class.
        /// </summary>
        /// <param name="statusCode"> status code</param>
        public DiagnosticInfo(int statusCode)
        {
            StatusCode = new StatusCode(statusCode);
            UID = Guid.NewGuid();
        }

        /// <summary>
        /// Initializes an instance of the Diagnostic info class.
        /// </summary>
        /// <param name="statusCode"> status code</param>
        /// <param name="additionalInfo"> additional info </param>
        public DiagnosticInfo(StatusCode statusCode, string additionalInfo)
        {
            this.StatusCode = statusCode;
            AdditionalInfo = additionalInfo;
            UID = Guid.NewGuid();
        }

        /// <summary>
        /// Initializes an instance of the Diagnostic info class.
        /// </summary>
        /// <param name="statusCode"> status code</param>
        /// <param name="additionalInfo"> additional info </param>
        public DiagnosticInfo(int statusCode, string additionalInfo)
        {
            StatusCode = new StatusCode(statusCode);
            AdditionalInfo = additionalInfo;
            UID = Guid.NewGuid();
        }

        #endregion

        #region IFormattable

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <param name="format"> format string</param>
        /// <param name="formatProvider">format provider</param>
        /// <returns>returns a string with current object</returns>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // A null or empty format selects the default; any other format throws below.

            // only support the default format
            if (!string.IsNullOrEmpty(format))
            {
                throw new FormatException("Invalid format string");
            }

            // A null inner info would print as empty text after the colon.
            return string.Format("{0}:{1}", AdditionalInfo, InnerDiagnosticInfo);
        }

        #endregion

        #region Private Fields

        object _Data;
        System.Guid uid;
        string propertyString;
        string additionalInfo;
        DiagnosticInfo innerDiagnosticInfo;
        StatusCode statusCode;
        int namespaceUri;
        int symbolicId;
        int localizedText;

        #endregion

    }
}

// Plain stand-in for the uFdiUIP framework, written from this project's callers (not the vendor's code):
// what to read from the device and what was read.
using Fdi.DeviceAccess;

namespace uFdiUIP.DataTypes
{
    /// <summary>A device parameter to read, by name.</summary>
    public class ReadSpecifier
    {
        /// <summary>Names the parameter to read.</summary>
        /// <param name="name">The parameter's name (its node is "/ParameterSet/&lt;name&gt;").</param>
        public ReadSpecifier(string name)
        {
            Name = name;
        }

        /// <summary>The parameter's name.</summary>
        public string Name { get; private set; }
    }

    /// <summary>
    /// The outcome of reading one parameter. A bad result without <see cref="DiagnosticInfo"/>
    /// means the device could not be reached; with it, the device refused the parameter.
    /// </summary>
    public class ReadResult
    {
        private readonly object _Value;
        private readonly StatusCode _Status;

        /// <summary>Creates a result.</summary>
        /// <param name="name">The parameter's name.</param>
        /// <param name="value">The value read, or null.</param>
        /// <param name="status">Status of the read.</param>
        /// <param name="diagnosticInfo">Why the read failed, or null.</param>
        public ReadResult(string name, object value, StatusCode status, DiagnosticInfo diagnosticInfo)
        {
            Name = name;
            _Value = value;
            _Status = status;
            DiagnosticInfo = diagnosticInfo;
        }

        /// <summary>The parameter's name.</summary>
        public string Name { get; private set; }

        /// <summary>Why the read failed, or null.</summary>
        public DiagnosticInfo DiagnosticInfo { get; private set; }

        /// <summary>The value read (a plain .NET value), or null.</summary>
        public object GetValue()
        {
            return _Value;
        }

        /// <summary>Whether the read failed (the status code's top bit is set).</summary>
        public bool IsStatusBad()
        {
            return ((uint)_Status & 0x80000000u) != 0;
        }
    }

    /// <summary>Why an operation failed.</summary>
    public class DiagnosticInfo
    {
        /// <summary>Creates the diagnostic info.</summary>
        /// <param name="errorText">The error text.</param>
        public DiagnosticInfo(LocalizedText errorText)
        {
            ErrorText = errorText;
        }

        /// <summary>The error text.</summary>
        public LocalizedText ErrorText { get; private set; }
    }

    /// <summary>A text.</summary>
    public class LocalizedText
    {
        /// <summary>Creates the text.</summary>
        /// <param name="text">The text.</param>
        public LocalizedText(string text)
        {
            Text = text;
        }

        /// <summary>The text.</summary>
        public string Text { get; private set; }
    }
}

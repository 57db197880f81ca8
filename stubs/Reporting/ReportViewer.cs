// Plain stand-in for the Microsoft Report Viewer (WinForms) library, written from this project's callers, not the vendor's code.
using System.Collections.Generic;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// Where a report is processed.
    /// </summary>
    public enum ProcessingMode
    {
        /// <summary>In this process, from a local report definition.</summary>
        Local
    }

    /// <summary>
    /// Holder of a local report. This stand-in is a plain object, not a control: the project only
    /// builds and renders the report through it and never shows it.
    /// </summary>
    public class ReportViewer
    {
        private readonly LocalReport _localReport = new LocalReport();

        /// <summary>Creates a viewer in <see cref="WinForms.ProcessingMode.Local"/> mode with an empty local report.</summary>
        public ReportViewer()
        {
            ProcessingMode = ProcessingMode.Local;
        }

        /// <summary>Where the report is processed; kept as set.</summary>
        public ProcessingMode ProcessingMode { get; set; }

        /// <summary>The local report: definition path, parameters, data sources, rendering.</summary>
        public LocalReport LocalReport
        {
            get { return _localReport; }
        }

        /// <summary>Whether the viewer would be shown; kept as set, nothing is displayed.</summary>
        public bool Visible { get; set; }
    }

    /// <summary>
    /// A named report parameter with its values.
    /// </summary>
    public class ReportParameter
    {
        /// <summary>Creates a parameter with one value.</summary>
        /// <param name="name">Parameter name as the report definition names it.</param>
        /// <param name="value">The value (null is kept as a null value).</param>
        public ReportParameter(string name, string value)
        {
            Name = name;
            Values = new List<string> { value };
        }

        /// <summary>Parameter name as the report definition names it.</summary>
        public string Name { get; set; }

        /// <summary>The parameter's values.</summary>
        public IList<string> Values { get; private set; }
    }
}

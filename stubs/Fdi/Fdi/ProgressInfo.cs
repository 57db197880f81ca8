// Stand-in for the FDI host's interfaces and data types, written from the plug-in's callers
// (not the host's own code): the progress report passed to progress callbacks and progress UIs.
using System;

namespace Fdi
{
    /// <summary>
    /// A progress report: an optional message and a caller-defined state.
    /// </summary>
    [Serializable]
    public class ProgressInfo
    {
        /// <summary>Creates a report for the given percentage.</summary>
        /// <param name="percentComplete">Percentage done; not kept, nothing in the stand-in host shows it.</param>
        public ProgressInfo(int percentComplete)
        {
        }

        /// <summary>Text shown with the progress, or null.</summary>
        public string Message { get; set; }

        /// <summary>Any object the caller attaches to the report.</summary>
        public object AsyncState { get; set; }
    }
}

// Stand-in for the FDI host's interfaces and data types, written from the plug-in's callers
// (not the host's own code): the progress report passed to progress callbacks and progress UIs.
using System;

namespace Fdi
{
    /// <summary>
    /// A progress report: percentage done, an optional message and a caller-defined state.
    /// </summary>
    [Serializable]
    public class ProgressInfo
    {
        /// <summary>Creates a report for the given percentage.</summary>
        /// <param name="percentComplete">Percentage done, normally 0 to 100 (not checked).</param>
        public ProgressInfo(int percentComplete)
        {
            PercentComplete = percentComplete;
        }

        /// <summary>Percentage done.</summary>
        public int PercentComplete { get; private set; }

        /// <summary>Text shown with the progress, or null.</summary>
        public string Message { get; set; }

        /// <summary>Any object the caller attaches to the report.</summary>
        public object AsyncState { get; set; }
    }
}

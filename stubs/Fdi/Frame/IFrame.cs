// Stand-in for the FDI host's interfaces and data types, written from the plug-in's callers
// (not the host's own code): the frame (host application) as a plug-in sees it.
using Fdi.Frame.Ui;

namespace Fdi.Frame
{
    /// <summary>
    /// The host application that shows the plug-in.
    /// </summary>
    public interface IFrame
    {
        /// <summary>The host's user interface services (message boxes, opening and closing other UIs).</summary>
        IFrameUi FrameUi { get; }
    }
}

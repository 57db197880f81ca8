// Plain stand-in for the uFdiUIP framework, written from this project's callers (not the vendor's code):
// the view that hosts a package's device UI.
using System;

namespace uFdiUIP.Core.Interfaces
{
    /// <summary>The view of a package's device UI.</summary>
    public interface IDeviceUIView : IDisposable
    {
        /// <summary>Raised when the view asks to be closed.</summary>
        event Action Close;

        /// <summary>Builds the view for a menu group; false when it cannot be built.</summary>
        /// <param name="menuGroup">The menu group to show.</param>
        bool Initialize(string menuGroup);
    }
}

using System;

using SOLRELIO.Network;
using SOLRELIO.UI;

namespace SOLRELIO.Controls
{
    /// <summary>
    /// Widget launcher delegate
    /// Launcher passes contianer (To which container widget will be added)
    /// And device associated with UI.
    /// </summary>
    public interface IWidgetLauncher : IDisposable
    {
        /// <summary>
        /// Parent container        
        /// </summary>
        IDPIContainer Container { get; set; }

        /// <summary>
        /// Device instance
        /// </summary>
        IDevice Device { get; set; }

        /// <summary>
        /// Launch method
        /// </summary>
        /// <param name="widgetName"></param>
        void Launch(string widgetName);

        /// <summary>
        /// Remove launched widget
        /// </summary>
        /// <param name="widgetName"></param>
        void Remove(string widgetName);

        /// <summary>
        /// Removes all Widget
        /// </summary>
        void RemoveAll();
    }
}

// Interface of the SOLRELIO framework, written from its callers and its implementation.
using System;
using SOLRELIO.Client;
using SOLRELIO.Data;
using SOLRELIO.Network;

namespace SOLRELIO.UI
{
    /// <summary>
    /// The controller of a screen (implemented by <see cref="WidgetController"/>).
    /// </summary>
    public interface IWidgetController : IDisposable
    {
        string Name { get; }
        IDevice Device { get; set; }

        IControl GetControl(string name);
        DataItem GetItem(string itemName);
        void ClearHotItems(ItemCollection itemCollection);
        void ClearHotItems(ItemResultCollection itemResultCollection);
        IAsyncResult WriteHotItemsAsync(int priority, DeviceWriteCallback callback = null);
        void ShowErrorMessage(string message);
    }
}

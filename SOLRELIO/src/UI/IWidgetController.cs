/*
 * Declares the controller behind one screen. It ties a widget to its device, resource provider,
 * async IO, container, frame and subscriptions. It also holds the screen's bindable data items and
 * controls, reads and writes device values synchronously or asynchronously, and passes wizard
 * navigation (next, back, finish, cancel) on.
 */
using System;
using System.Windows;
using SOLRELIO.Client;
using SOLRELIO.Common;
using SOLRELIO.Data;
using SOLRELIO.Localization;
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
        IWidget Widget { get; set; }
        WidgetDefinition Definition { get; set; }
        IAsyncIO AsyncIO { get; set; }
        IResourceProvider ResourceProvider { get; }
        DeviceDataSubscriptionCollection WidgetSubscriptions { get; }
        bool IsDirty { get; }
        IDPIContainer Container { get; set; }
        Fdi.Frame.IFrame Frame { get; set; }
        DataItemCollection BindableItemCollection { get; }

        IControl GetControl(string name);
        /// <summary>
        /// GetItem looks an existing item up by name, while GetOrCreateBindableDataItem is the call
        /// that may add one.
        /// </summary>
        DataItem GetItem(string itemName);
        void SetValue(string itemName, object value);
        void EnableGroup(string groupName);
        void DisableGroup(string groupName);
        /// <summary>
        /// Enables or disables several groups in one call: the bool picks which, and params lets
        /// the group names be listed directly.
        /// </summary>
        void EnableOrDisableGroups(bool value, params string[] toEnableOrDisableGroupList);
        /// <summary>
        /// The hot items to clear can be given as an ItemCollection or as write results in an
        /// ItemResultCollection.
        /// </summary>
        void ClearHotItems(ItemCollection itemCollection);
        void ClearHotItems(ItemResultCollection itemResultCollection);
        /// <summary>
        /// Asynchronous write of the hot items at a given priority. The callback defaults to null,
        /// so a caller may ignore completion.
        /// </summary>
        IAsyncResult WriteHotItemsAsync(int priority, DeviceWriteCallback callback = null);
        void ShowErrorMessage(string message);

        void Initialize();
        void SetParentWindow(Window window);
        void AddControl(IControl control);
        DataItem GetOrCreateBindableDataItem(string dataItemName);
        IDeviceDataSubscription CreateSubscription(SubscriptionDefinition subscriptionDefintion);
        void Subscribe();
        void UnSubscribe();
        void WidgetActivate();
        void WidgetDeactivate();
        void RefreshSync();
        void RefreshAsync();
        /// <summary>
        /// WriteItem writes one DataItem and WriteHotItems writes the hot items; both return a
        /// StatusCode rather than an IAsyncResult.
        /// </summary>
        StatusCode WriteItem(DataItem dataItem);
        StatusCode WriteHotItems();
        void CancelChanges();
        bool ExecuteEvent(string eventName);
        bool ExecuteOperation(string operationName);
        void ShowControlHelp(string text);
        void ShowControlLabel(string text);
        void OnNext();
        void OnBack();
        void OnFinish();
        void OnCancel();
        void Close();
    }
}

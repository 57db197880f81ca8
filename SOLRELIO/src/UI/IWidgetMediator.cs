/*
 * Declares the hooks a mediator receives around a screen's work. These fire before and after reads
 * and writes, after a subscription, and when data items are added, removed, shown, hidden, enabled
 * or disabled. They also fire when device or user values change, on activation, deactivation and
 * close, and on wizard navigation.
 */
using System;
using SOLRELIO.Client;
using SOLRELIO.Data;
using SOLRELIO.Network;

namespace SOLRELIO.UI
{
    /// <summary>
    /// A mediator that follows a screen's reads, writes, subscriptions and navigation (base class <see cref="SOLRELIO.DeviceUI.WidgetMediatorBase"/>).
    /// </summary>
    public interface IWidgetMediator : IDisposable
    {
        string Name { get; }
        IDevice Device { get; set; }

        void Initialize();
        /// <summary>
        /// Subscription setup has an entry point of its own, apart from Initialize.
        /// </summary>
        void InitializeSubscription();
        /// <summary>
        /// BeforeReadItems is handed the collection about to be read directly, while the After
        /// hooks get their results inside event args.
        /// </summary>
        void BeforeReadItems(ItemCollection itemsToReadCollection);
        void AfterReadItems(object source, ResultValueItemsEventArgs eventArgs);
        void BeforeWriteItems(object source, WriteItemsEventArgs eventArgs);
        void AfterWriteItems(object source, ResultItemsEventArgs eventArgs);
        void AfterSubscribe(object sender, SubscriptionEvent eventArgs);
        /// <summary>
        /// The data-item hooks share the (sender, DataItemEventArgs) event-handler shape.
        /// </summary>
        void DataItemAdded(object sender, DataItemEventArgs eventArgs);
        void DataItemRemoved(object sender, DataItemEventArgs eventArgs);
        void DataItemVisible(object sender, DataItemEventArgs eventArgs);
        void DataItemHidden(object sender, DataItemEventArgs eventArgs);
        void DataItemEnabled(object sender, DataItemEventArgs eventArgs);
        void DataItemDisabled(object sender, DataItemEventArgs eventArgs);
        void DeviceValueChanged(object sender, DataItemEventArgs eventArgs);
        void UserValueChanged(object sender, DataItemEventArgs eventArgs);
        void BeforeCloseWidget();
        void OnWidgetActivate();
        void OnWidgetDeactivate();
        void OnNext();
        void OnBack();
        void OnCancel();
        void OnFinish();
    }
}

/*
 * Declares the contract for a named, disposable set of device items that can be subscribed,
 * unsubscribed and executed, with a publishing interval, a priority, expiry, activity and
 * update-once flags, a result collection, and an event that delivers SubscriptionEvent data to
 * listeners.
 */
using System;
using SOLRELIO.Data;
namespace SOLRELIO.Client
{
    public delegate void DeviceSubscriptionEventDelegate(object sender, SubscriptionEvent eventArgs);

    public interface IDeviceDataSubscription : IDisposable
    {
        string Name { get; }
        int PublishingInterval { get; set; }
        bool isUpdateOnce { get; set; }
        bool UpdatedOnce { get; set; }
        ItemValueResultCollection ResultCollection { get; }
        bool IsExpired { get; }
        bool IsActive { get; }
        int Priority { get; set; }
        void Subscribe();
        void Unsubscribe();
        void AddItem(Item item);
        void AddItems(ItemCollection items);
        void RemoveItem(string itemName);
        bool ContainsItem(string itemName);
        event DeviceSubscriptionEventDelegate DeviceSubscriptionEvent;
        void Execute();
        string ToString();
        ItemCollection GetItems();
    }
}

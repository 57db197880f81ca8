using System;
using System.Collections.Generic;
using SOLRELIO.Data;
using SOLRELIO.Network;

namespace SOLRELIO.Client
{
    public class DeviceDataSubscription
    {
        /// <summary>
        /// Creates a new instance of the DeviceSubscription class. The subscription is initially inactive.
        /// </summary>
        public DeviceDataSubscription(IDevice device)
        {
            // A fresh GUID keeps unnamed subscriptions distinct; the named constructor overwrites
            // it afterwards.
            Name = Guid.NewGuid().ToString(); //Create a new guid.
            // The session ID groups this subscription's device requests so Unsubscribe can cancel
            // them together.
            _SessionID = Guid.NewGuid();
            _Device = device;
            isUpdateOnce = false;
            this.UpdatedOnce = false;
            PublishingInterval = 10; //10 seconds.
        }

        /// <summary>
        /// Creates a new instance of the DeviceSubscription class. The subscription is initially inactive.
        /// </summary>
        /// <param name="name"></param>
        public DeviceDataSubscription(string name, IDevice device)
            : this(device)
        {
            Name = name;
        }

        #region Public Properties

        /// <summary>
        /// Returns flag to indicate whether subscription is alreaby read once or not.
        /// </summary>
        public bool UpdatedOnce { get; set; }

        /// <summary>
        /// Get the Priority.Higher priority requests are first dequeued by DTS.
        /// </summary>
        public int Priority
        {
            get { return _SubscriptionPriority; }
            set { _SubscriptionPriority = value; }
        }

        /// <summary>
        /// Gets the most recent itemvalue results
        /// </summary>
        public ItemValueResultCollection ResultCollection { get; protected set; }

        /// <summary>
        /// Gets the name of the subscription
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// Gets or sets the publishing interval in seconds.
        /// </summary>
        public int PublishingInterval { get; set; }

        /// <summary>
        /// Gets or sets whether the subscription is already read once or not.
        /// </summary>
        public bool isUpdateOnce { get; set; }

        /// <summary>
        /// Returns true if the device is subscribed for updates on subscribed properties.
        /// </summary>
        public bool IsActive
        {
            get { return _IsActive; }
        }

        /// <summary>
        /// Returns true if the publishing interval has elapsed since the last read.
        /// </summary>
        public bool IsExpired
        {
            get
            {
                // With _lastReadTime at MinValue a new subscription is expired at once. With a
                // 10-second interval and a read at 12:00:00, it expires from 12:00:10 on. Local
                // time is used, so clock changes shift expiry.
                if (_lastReadTime.AddSeconds(PublishingInterval).Ticks > DateTime.Now.Ticks)
                    return false;
                return true;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds the item to the subscription if it is not already there.
        /// </summary>
        /// <param name="item"></param>
        public void AddItem(Item item)
        {
            // Duplicates are judged by item name; a second item with the same name is dropped.
            if (!ContainsItem(item.Name))
            {
                _ItemsToSubscribeCollection.Add(item);
            }
        }

        /// <summary>
        /// Returns the names of the subscribed items separated by ';'.
        /// </summary>
        public new string ToString()
        {
            string result = string.Empty;
            if (_ItemsToSubscribeCollection != null)
            {
                foreach (Item item in _ItemsToSubscribeCollection)
                {
                    result = result + item.Name + ";";
                }
            }
            return result;
        }

        /// <summary>
        /// Adds the items to the subscription.
        /// </summary>
        /// <param name="items"></param>
        public void AddItems(ItemCollection items)
        {
            foreach (Item item in items)
            {
                AddItem(item);
            }
        }

        public bool ContainsItem(string itemName)
        {
            return _ItemsToSubscribeCollection.Contains(itemName);
        }

        public void RemoveItem(string itemName)
        {
            if (ContainsItem(itemName))
                _ItemsToSubscribeCollection.Remove(itemName);
        }

        public void RemoveAllItems()
        {
            _ItemsToSubscribeCollection.Clear();
        }

        /// <summary>
        /// Activates the subscription.
        /// </summary>
        public void Subscribe()
        {
            _IsActive = true;
            // Re-subscribing clears UpdatedOnce so the first update after activation is treated as
            // the first again.
            UpdatedOnce = false;
        }

        /// <summary>
        /// Deactivates the subscription and cancels its pending requests.
        /// </summary>
        public void Unsubscribe()
        {
            _IsActive = false;
            // Pending requests made under this session are cancelled; items stay in the
            // subscription for a later Subscribe.
            _Device.CancelRequests(_SessionID);
        }

        public ItemCollection GetItems()
        {
            // The live collection is returned, so callers can change the subscribed items
            // directly.
            return _ItemsToSubscribeCollection;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Updates the device variables with the received results.
        /// </summary>
        /// <param name="resultCollection"></param>
        protected void UpdateVariableCollection(ItemValueResultCollection resultCollection)
        {
            foreach (ItemValueResult result in resultCollection)
            {
                if (result != null && !string.IsNullOrWhiteSpace(result.Name))
                {
                    IVariable variable = _Device.GetOrCreateVariable(result.Name);
                    if (variable != null)
                    {
                        // The value is stored before the change event fires so handlers read the
                        // new value.
                        variable.UpdateValue(result);
                        variable.FireValueChanged();
                    }
                }
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (ResultCollection != null)
                    ResultCollection.Dispose();
                if (_ItemsToSubscribeCollection != null)
                    _ItemsToSubscribeCollection.Dispose();
            }
        }

        #endregion

        #region Private
        protected IDevice _Device;
        protected Guid _SessionID = Guid.Empty;
        protected bool _IsActive = false;
        protected ItemCollection _ItemsToSubscribeCollection = new ItemCollection();
        int _SubscriptionPriority = 4;
        protected DateTime _lastReadTime = DateTime.MinValue;
        #endregion
    }
}

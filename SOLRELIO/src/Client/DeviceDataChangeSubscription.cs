using System;





using SOLRELIO.Common;

using SOLRELIO.Data;
using SOLRELIO.Network;

using SOLRELIO.Feature;

namespace SOLRELIO.Client

{
    /// <summary>
    /// Polls the device and raises the event only with the items whose values changed since the
    /// previous read.
    /// </summary>
    public class DeviceDataChangeSubscription : DeviceDataSubscription, IDeviceDataSubscription

    {

        /// <summary>

        /// There is only two event notification type, which is successful data change

        /// and failed data change.

        /// </summary>

        #region Events

        private DeviceSubscriptionEventDelegate _DeviceSubscriptionEvent = null;

        public event DeviceSubscriptionEventDelegate DeviceSubscriptionEvent

        {

            add

            {

                _DeviceSubscriptionEvent += value;

            }

            remove

            {

                _DeviceSubscriptionEvent -= value;

            }

        }

        #endregion

        private ItemValueResultCollection _CurrentValueResultCollection = new ItemValueResultCollection();

        public DeviceDataChangeSubscription(IDevice device)

            : base(device)

        {

            // Both constructors apply the same default interval of 10.
            PublishingInterval = 10; // default

        }

        public DeviceDataChangeSubscription(string name, IDevice device)

            : base(name, device)

        {

            PublishingInterval = 10; // default

        }

        /// <summary>

        /// Executes the logic to perform the subscription. The OperationContext should 

        /// include all the neccessary information, such as location, point references, 

        /// or any other scope information the OperationContext is currently used between 

        /// publishers and subscribers.

        /// </summary>

        public void Execute()

        {

            StatusCode status;

            DiagnosticInfoCollection diagnoticInfoCollection = null;

            ItemValueResultCollection results = null;

            // if the collection is empty keep going

            if (_ItemsToSubscribeCollection.Count < 1)

            {

                return;

            }

            else if (_IsActive && _DeviceSubscriptionEvent != null)

            {

                // The device is read only while the subscription is active and has a listener, so
                // there is no device traffic without a subscriber.
                status = _Device.Read(new OperationContext(),

                                     _ItemsToSubscribeCollection,

                                     out results,

                                     out diagnoticInfoCollection);

                // The time is stamped after every read, even when no results came back.
                _lastReadTime = DateTime.Now;

                // update the result just in case, in order we can see it on the 

                // object browser

                if (results != null)

                {

                    // Update the collection

                    ResultCollection = results;

                    // UpdatedOnce stays true after the first read that returned results.
                    UpdatedOnce = true;

                    ItemValueResultCollection updatedSet = new ItemValueResultCollection();

                    bool addToCollection;

                    object value;

                    foreach (ItemValueResult valueResult in results)

                    {

                        addToCollection = false;

                        // A name seen for the first time is cached and always reported, and the
                        // result object itself becomes the cache entry.
                        if (!_CurrentValueResultCollection.Contains(valueResult.Name))

                        {

                            // no way to know with only one communications if not in list

                            // then add it to the list

                            _CurrentValueResultCollection.Add(valueResult);

                            addToCollection = true;

                        }

                        // check to see if the cached value and value result value are the same

                        // if they are they value to addToCollection will remain unchanged

                        value = _CurrentValueResultCollection[valueResult.Name].Value;

                        // object.Equals compares boxed values, so 5 as int and 5 as long count as
                        // a change.
                        if (!object.Equals(value, valueResult.Value))

                        {

                            addToCollection = true;

                        }

                        // only add the one with new values

                        if (addToCollection)

                        {

                            updatedSet.Add(valueResult);

                        }

                        // update the value 

                        value = valueResult.Value;

                        if (_CurrentValueResultCollection.Contains(valueResult.Name))

                        {

                            // Only Value is copied into the cached entry, so the cache keeps just
                            // the latest value.
                            _CurrentValueResultCollection[valueResult.Name].Value = valueResult.Value;

                        }

                    }

                    // only notify if we have changes

                    if (updatedSet.Count > 0)

                    {

                        // The event carries the status and diagnostics of the whole read but only
                        // the changed items.
                        ReadResponse response = new ReadResponse(status,

                                                                 updatedSet,

                                                                 diagnoticInfoCollection);

                        SubscriptionEvent args = new SubscriptionEvent(response, _Device);

                        _DeviceSubscriptionEvent(this, args);

                    }

                }

            }

        }

    }

}

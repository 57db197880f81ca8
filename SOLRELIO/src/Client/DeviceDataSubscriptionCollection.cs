using System;
using System.Collections.ObjectModel;

namespace SOLRELIO.Client
{
    /// <summary>
    /// Subscriptions are keyed by Name, so a duplicate name throws on Add. Disposing the collection
    /// disposes each subscription.
    /// </summary>
    public class DeviceDataSubscriptionCollection : KeyedCollection<string, IDeviceDataSubscription>, IDisposable
    {        
        #region KeyedCollection Methods

        /// <summary>
        /// Generates the item key Required by KeyedCollection<TKey,TValue>
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected override string GetKeyForItem(IDeviceDataSubscription item)
        {
            return item.Name;
        }

        #endregion

        #region Dispose Pattern

        /// <summary>
        /// Required by implementation of the IDisposable interface
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. 
            // Call Dispose(bool disposing) and suppress finalization only.
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        /// <summary>
        /// Provides the actual implementation for cleanup. Can be called 
        /// by the Public Dispose method or by the class destructor.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            if(disposing)
            {
                foreach (var deviceDataSubscription in this)
                {
                    if (deviceDataSubscription != null)
                    {
                        deviceDataSubscription.Dispose();
                    }
                }

                // Clearing after disposal leaves no disposed subscriptions reachable by key.
                ClearItems();
            }
        }

        #endregion
    }
}

using System;
using System.Linq;
using System.Threading;
using SOLRELIO.Network;
using SOLRELIO.Common;
using SOLRELIO.Util;
using SOLRELIO.Data;
using SOLRELIO.Core;

namespace SOLRELIO.Client
{
    /// <summary>
    /// Polls a device for a set of items and raises DeviceSubscriptionEvent with each read result.
    /// </summary>
    public class DeviceDataIntervalSubscription : DeviceDataSubscription, IDeviceDataSubscription, IDisposable
    {
        #region Events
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
        private DeviceSubscriptionEventDelegate _DeviceSubscriptionEvent = null;
        #endregion

        public DeviceDataIntervalSubscription(IDevice device)
            : base(device)
        {
        }

        public DeviceDataIntervalSubscription(string name, IDevice device)
            : base(name, device)
        {
        }

        public DeviceDataIntervalSubscription(string name, IDevice device, Guid sessionID)
            : base(name, device)
        {
            _SessionID = sessionID;
        }

        public void Execute()
        {
            #region Local
            IAsyncResult IAsync;
            #endregion
            // An empty subscription issues no read and leaves the last read time as it was.
            if (_ItemsToSubscribeCollection.Count < 1)
                return;
            if (_IsActive && _Device != null)
            {
                IDevice lDevice=_Device; 
                // The session ID lets ChannelBase.CancelRequests drop this subscription's pending
                // reads as a group.
                OperationContext lOpContext = new OperationContext() {Priority = this.Priority, SessionID = _SessionID };
                ItemCollection lItemCollection = _ItemsToSubscribeCollection;

                //Call Read Async
                IAsync=lDevice.ReadAsync(lOpContext, lItemCollection, delegate(ReadResponse response)
                  {
                      // Results are stored only while the subscription is active and has a
                      // listener; a failed read for such a subscription shows an error on the first widget.
                      if (_Device != null && response!=null && _IsActive  && _DeviceSubscriptionEvent!=null && response.ResultCollection!=null )
                        {
                            ResultCollection = response.ResultCollection;
                            UpdatedOnce = true;
                            UpdateVariableCollection(response.ResultCollection);
                        }
                        else if (_Device != null && _IsActive && _DeviceSubscriptionEvent != null && _Device.WidgetCollection != null && _Device.WidgetCollection.Count > 0)
                        {
                          // Shown only when the device has at least one widget.
                          _Device.WidgetCollection[0].ShowErrorMessage("Error occured while reading from device");
                        }
                      if (response != null && _Device != null && _DeviceSubscriptionEvent != null)
                      {
                          //Event needs to be fired for cases when response object is valid even when reponse.resultCollection is null
                          //Example: In all cases of errors- responseResultCollection is null... But Error Status field in response is 
                          //available.From where actual error text can be deciphered.
                          SubscriptionEvent sEvent = new SubscriptionEvent(response, _Device);
                          _DeviceSubscriptionEvent(this, sEvent);
                      }
                  });

                // Blocks the calling thread, polling every 5 ms, with no timeout, so a read that
                // never completes hangs this call.
                while (!IAsync.IsCompleted)
                {
                    Thread.Sleep(5);
                }
                // Stamped only after the read completes, so the interval is measured from the end
                // of the previous read.
                _lastReadTime = DateTime.Now;
            }
        }
    }
}

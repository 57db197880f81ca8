/*
 * Wraps the device model's asynchronous subscription calls (create, subscribe, unsubscribe,
 * delete) in callback methods. Each Start method calls the Begin method, then in its completion
 * handler calls the matching End method. The End method's result or exception goes into a response
 * object, which is handed to the caller's callback through the dispatcher. A synchronous exception
 * from a Begin call is caught and reported through the same callback, so callers read results only
 * from the response. The SubscriptionId returned by create is what the subscribe, unsubscribe and
 * delete calls take.
 */
using SOLRELIO.FDI;
using Fdi;
using Fdi.DeviceAccess;
using System;
using System.Diagnostics;
using System.Windows.Threading;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Class for controlling the creation, subscription, and deletion of subscriptions
    /// </summary>
    public class SubscriptionHelper
    {
        #region Constructor(s)
        /// <summary>
        /// Source of the DeviceModel whose Begin and End calls every Start method makes.
        /// </summary>
        private readonly IDeviceAccess _deviceAccess;
        /// <summary>
        /// Every callback is posted through this dispatcher, so callers receive results on its
        /// thread and not on the thread that completes the device call.
        /// </summary>
        private readonly Dispatcher _dispatcher;

        /// <summary>
        /// The asserts work only in debug builds; in release builds a null argument is stored as
        /// given.
        /// </summary>
        public SubscriptionHelper(Dispatcher dispatcher, IDeviceAccess deviceAccess)
        {
            Debug.Assert(null != dispatcher);
            Debug.Assert(null != deviceAccess);

            _dispatcher = dispatcher;
            _deviceAccess = deviceAccess;
        }

        #endregion

        #region EventHandler(s)
        /// <summary>
        /// requestedUpdateRate and dataChangeCallback go straight to BeginCreateSubscription.
        /// createSubscriptionCallback gets either a SubscriptionId or an Exception.
        /// </summary>
        public void StartCreateSubscription(uint requestedUpdateRate, DataChangeCallback dataChangeCallback, Action<CreateSubscriptionResponse> createSubscriptionCallback)
        {
            try
            {
                _deviceAccess.DeviceModel.BeginCreateSubscription(requestedUpdateRate, dataChangeCallback,
                    arCreateSubscription =>
                    {
                        var createSubscriptionResponse = new CreateSubscriptionResponse();

                        // End rethrows any failure of the asynchronous operation; catching it here
                        // turns that failure into data on the response instead of an exception on
                        // the completion thread.
                        try { createSubscriptionResponse.SubscriptionId = _deviceAccess.DeviceModel.EndCreateSubscription(arCreateSubscription); }
                        catch (Exception exc) { createSubscriptionResponse.Exception = exc; }

                        // BeginInvoke queues the callback and returns, so the completion handler
                        // does not wait for the callback to run.
                        _dispatcher.BeginInvoke(new Action(() => { createSubscriptionCallback(createSubscriptionResponse); }));

                    }, "BeginCreateSubscription");

            }
            catch (Exception exc) { _dispatcher.BeginInvoke(new Action(() => { createSubscriptionCallback(new CreateSubscriptionResponse { Exception = exc}); })); }
        }

        /// <summary>
        /// The fixed false argument is passed to BeginSubscribe unchanged. Results come back as
        /// SubscribeResults, which stays unset when Exception is set.
        /// </summary>
        public void StartSubscribe(SubscriptionId subscriptionId, FdiList<MonitoredItemSpecifier> monitoredItems, Action<SubscribeResponse> subscribeCallback)
        {
            try
            {
                _deviceAccess.DeviceModel.BeginSubscribe(subscriptionId, monitoredItems, false,
                    arSubscribe =>
                    {
                        var subscribeResponse = new SubscribeResponse();

                        try { subscribeResponse.SubscribeResults = _deviceAccess.DeviceModel.EndSubscribe(arSubscribe); }
                        catch (Exception exc) { subscribeResponse.Exception = exc; }

                        _dispatcher.BeginInvoke(new Action(() => { subscribeCallback(subscribeResponse); }));

                    }, "BeginSubscribe");
            }
            catch (Exception exc) { _dispatcher.BeginInvoke(new Action(() => { subscribeCallback(new SubscribeResponse() { Exception = exc}) ; })); }
        }

        /// <summary>
        /// Takes monitored item ids, not the specifiers used for subscribing, and reports
        /// UnsubscribeResults or an Exception.
        /// </summary>
        public void StartUnsubscribe(SubscriptionId subscriptionId, FdiList<MonitoredItemId> monitoredItems, Action<UnsubscribeResponse> unsubscribeCallback)
        {
            try
            {
                _deviceAccess.DeviceModel.BeginUnsubscribe(subscriptionId, monitoredItems,
                    arUnsubscribe =>
                    {
                        var unsubscribeResponse = new UnsubscribeResponse();

                        try { unsubscribeResponse.UnsubscribeResults = _deviceAccess.DeviceModel.EndUnsubscribe(arUnsubscribe); }
                        catch (Exception exc) { unsubscribeResponse.Exception = exc; }

                        _dispatcher.BeginInvoke(new Action(() => { unsubscribeCallback(unsubscribeResponse); }));

                    }, "BeginUnsubscribe");
            }
            catch (Exception exc) { _dispatcher.BeginInvoke(new Action(() => { unsubscribeCallback(new UnsubscribeResponse() { Exception = exc} ); })); }
        }

        /// <summary>
        /// The callback is optional; when it is null, both success and any exception from Begin or
        /// End are discarded without notice.
        /// </summary>
        public void StartDeleteSubscription(SubscriptionId subscriptionId, Action<DeleteSubscriptionResponse> deleteSubscriptionCallback = null)
        {
            try
            {
                _deviceAccess.DeviceModel.BeginDeleteSubscription(subscriptionId,
                    arDeleteSubscription =>
                    {
                        var deleteSubscriptionResponse = new DeleteSubscriptionResponse();

                        // EndDeleteSubscription returns no result here, so the response carries
                        // only a possible Exception.
                        try { _deviceAccess.DeviceModel.EndDeleteSubscription(arDeleteSubscription); }
                        catch (Exception exc) { deleteSubscriptionResponse.Exception = exc; }

                        if (null != deleteSubscriptionCallback)
                            _dispatcher.BeginInvoke(new Action(() => { deleteSubscriptionCallback(deleteSubscriptionResponse); }));

                    }, "BeginDeleteSubscription");
            }
            catch (Exception exc)
            {
                if (null != deleteSubscriptionCallback)
                    _dispatcher.BeginInvoke(new Action(() => { deleteSubscriptionCallback(new DeleteSubscriptionResponse() { Exception = exc }); }));
            }
        }
        #endregion
    }
    /// <summary>
    /// Adds no members; only the Exception inherited from Response is set.
    /// </summary>
    public class DeleteSubscriptionResponse : Response
    {
    }

    public class CreateSubscriptionResponse : Response
    {
        /// <summary>
        /// Left at its default when Exception is set.
        /// </summary>
        public SubscriptionId SubscriptionId { get; set; }
    }

    public class SubscribeResponse : Response
    {
        /// <summary>
        /// Set from EndSubscribe only when that call does not throw.
        /// </summary>
        public FdiList<SubscribeResult> SubscribeResults { get; set; }
    }

    public class UnsubscribeResponse : Response
    {
        /// <summary>
        /// Set from EndUnsubscribe only when that call does not throw.
        /// </summary>
        public FdiList<UnsubscribeResult> UnsubscribeResults { get; set; }
    }
}

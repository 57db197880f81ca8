/*
 * Contract for a data subscription. It covers creating and deleting the subscription at a
 * requested update rate, subscribing a list of monitored item specifiers and unsubscribing a list
 * of item ids. Most steps come both as one call and as a Begin/End pair. DataChange accepts change
 * notifications for a subscription id. GetNextSubscribeData returns stored data per client handle,
 * and ClearSubscribeData and ResetSubscribeDataPointer act on that store.
 */
using Fdi;
using Fdi.DeviceAccess;
using System;

namespace SOLRELIO.FDI
{
    public interface ISubscriptionTools
    {
        IAsyncResult ReturnedAsyncResult { get; }

        SubscriptionId ReturnedSubscriptionId { get; set; }

        SubscribeData LastAccessedSubscribeData { get; }

        string ExceptionMessage { get; set; }

        #region CreateSubscription/DeleteSubscription
        /// <summary>
        /// The one-call form takes ICallBackTools and a ref terminateRunningTest flag, which
        /// BeginCreateSubscription lacks.
        /// </summary>
        bool CreateSubscription(uint requestedUpdateRate, ICallBackTools CallBackTools, ref bool terminateRunningTest);
        bool BeginCreateSubscription(uint requestedUpdateRate, AsyncCallback CallBackTools);
        bool EndCreateSubscription();
        bool DeleteSubscription(ICallBackTools CallBackTools);
        bool BeginDeleteSubscription(AsyncCallback CallBackTools, object asyncState);
        bool EndDeleteSubscription();
        #endregion
        #region Subscribe/UnSubscribe
        void CreateItemList();
        void AddParameterToItemList(string path, AttributeType attribute, uint clientHandle, uint samplingInterval, bool useDeviceOnlineModel);
        /// <summary>
        /// Subscribe takes a plain AsyncCallback rather than ICallBackTools, unlike the other
        /// one-call methods here.
        /// </summary>
        bool Subscribe(AsyncCallback CallBackTools);
        bool BeginSubscribe(AsyncCallback CallBackTools);
        bool EndSubscribe();
        void CreateUnSubscribeItemList();
        bool UnSubscribe(ICallBackTools CallBackTools, ref bool terminateRunningTest);
        void AddItemIdToUnSubscribeList(int id);

        bool BeginUnSubscribe(AsyncCallback CallBackTools, object asyncState);
        bool EndUnSubscribe();

        FdiList<MonitoredItemSpecifier> SubscribeItemList { get; set; }

        FdiList<MonitoredItemId> UnSubscribeItemList { get; set; }

        FdiList<SubscribeResult> SubscribeResults { get; }

        FdiList<UnsubscribeResult> UnsubscribeResults { get; }
        #endregion
        void ClearSubscribeData();
        void ResetSubscribeDataPointer();
        /// <summary>
        /// clientHandle is an int here but a uint in AddParameterToItemList; timeStamp is passed by
        /// ref.
        /// </summary>
        ChangeNotificationData GetNextSubscribeData(int clientHandle, ref long timeStamp);
        void DataChange(SubscriptionId subscriptionId, FdiList<ChangeNotificationData> values);

        int SubscribeDataCount { get;  }
    }
}

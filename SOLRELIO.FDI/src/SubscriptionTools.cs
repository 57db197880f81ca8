/*
 * Wraps the asynchronous subscription calls of an IDeviceAccess device model in begin/end pairs
 * that return true or false; any exception's message is kept in ExceptionMessage instead of being
 * thrown. The intended sequence is: create a subscription to get ReturnedSubscriptionId, then
 * build SubscribeItemList and subscribe. After that, build UnSubscribeItemList from the subscribe
 * results, unsubscribe, and delete the subscription. Every Begin call stores its IAsyncResult in
 * the one shared ReturnedAsyncResult that the next End call consumes, so only one operation can be
 * in flight at a time. Change notifications arrive through DataChange, are queued with a
 * millisecond timestamp, and are read back per client handle with GetNextSubscribeData.
 */
using Fdi;
using Fdi.DeviceAccess;
using System;
using System.Collections.Generic;

namespace SOLRELIO.FDI
{
    [Serializable]
    class SubscriptionTools : ISubscriptionTools
    {
        private readonly IDeviceAccess DeviceAccess;

        /// <summary>
        /// Notifications in arrival order; DataChange only appends, and ClearSubscribeData empties
        /// it.
        /// </summary>
        private readonly List<SubscribeData> SubscribeDataList;
        /// <summary>
        /// Read position into SubscribeDataList shared by all client handles; GetNextSubscribeData
        /// moves it forward, and ClearSubscribeData and ResetSubscribeDataPointer put it back at 0.
        /// </summary>
        private int _SubscribeDataPointer;

        /// <summary>
        /// Built once in the constructor from DataChange and handed to BeginCreateSubscription, so
        /// notifications for the subscription land in SubscribeDataList.
        /// </summary>
        private readonly DataChangeCallback ODataChangeCallback;

        /// <summary>
        /// Overwritten by each Begin call and read by the next End call; starting a second
        /// operation before ending the first loses the first handle.
        /// </summary>
        private IAsyncResult _ReturnedAsyncResult;
        public IAsyncResult ReturnedAsyncResult
        {
            get { return _ReturnedAsyncResult; }
            private set { _ReturnedAsyncResult = value; }
        }

        /// <summary>
        /// The record GetNextSubscribeData examined last: the matching one when a value is
        /// returned, or null once the list is exhausted.
        /// </summary>
        private SubscribeData _LastAccessedSubscribeData;
        public SubscribeData LastAccessedSubscribeData
        {
            get { return _LastAccessedSubscribeData; }
            private set { _LastAccessedSubscribeData = value; }
        }

        public int SubscribeDataCount
        {
            get { return SubscribeDataList.Count; }
        }

        /// <summary>
        /// Null until EndCreateSubscription succeeds and again after EndDeleteSubscription
        /// succeeds; subscribe, unsubscribe and delete all send it to the device model.
        /// </summary>
        private SubscriptionId _ReturnedSubscriptionId;
        public SubscriptionId ReturnedSubscriptionId
        {
            get { return _ReturnedSubscriptionId; }
            set { _ReturnedSubscriptionId = value; }
        }

        /// <summary>
        /// Replaced by CreateItemList and filled by AddParameterToItemList; its order must line up
        /// with SubscribeResults for AddItemIdToUnSubscribeList.
        /// </summary>
        private FdiList<MonitoredItemSpecifier> _SubscribeItemList;
        public FdiList<MonitoredItemSpecifier> SubscribeItemList
        {
            get { return _SubscribeItemList; }
            set { _SubscribeItemList = value; }
        }

        private FdiList<MonitoredItemId> _UnSubscribeItemList;
        public FdiList<MonitoredItemId> UnSubscribeItemList
        {
            get { return _UnSubscribeItemList; }
            set { _UnSubscribeItemList = value; }
        }

        private FdiList<SubscribeResult> _SubscribeResults;
        public FdiList<SubscribeResult> SubscribeResults
        {
            get { return _SubscribeResults; }
            private set { _SubscribeResults = value; }
        }

        private FdiList<UnsubscribeResult> _UnsubscribeResults;
        public FdiList<UnsubscribeResult> UnsubscribeResults
        {
            get { return _UnsubscribeResults; }
            private set { _UnsubscribeResults = value; }
        }

        /// <summary>
        /// Only set on failure and never cleared, so a value here may belong to an earlier call;
        /// read it after a false return, or after AddParameterToItemList, which returns nothing.
        /// </summary>
        private string _ExceptionMessage;
        public string ExceptionMessage
        {
            get { return _ExceptionMessage; }
            set { _ExceptionMessage = value; }
        }

        /// <summary>
        /// Starts with an empty notification list, no subscription id and no item lists;
        /// CreateItemList and CreateUnSubscribeItemList must be called before their lists are used.
        /// </summary>
        public SubscriptionTools(IDeviceAccess DeviceAccess)
        {
            SubscribeDataList = new List<SubscribeData>();

            ReturnedSubscriptionId = null;

            this.DeviceAccess = DeviceAccess;

            ODataChangeCallback = new DataChangeCallback(DataChange);
        }

        /// <summary>
        /// Resets the callback helper, starts the creation with the helper's delegate as the
        /// completion callback, and blocks in WaitForCallback; only then does it call
        /// EndCreateSubscription. A false from any step stops the chain and is returned.
        /// </summary>
        public bool CreateSubscription(uint requestedUpdateRate, ICallBackTools CallBackTools, ref bool terminateRunningTest)
        {
            CallBackTools.Clear();

            if (!BeginCreateSubscription(requestedUpdateRate, CallBackTools.GetCallBackDelegate()))
            {
                return false;
            }

            if (!CallBackTools.WaitForCallback())
            {
                return false;
            }

            if (!EndCreateSubscription())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The requested update rate and ODataChangeCallback go to the device model; the caller's
        /// delegate is the completion callback, and the async state is an empty string. Each listed
        /// exception, and any other, is reduced to its message and false.
        /// </summary>
        public bool BeginCreateSubscription(uint requestedUpdateRate, AsyncCallback CallBackTools)
        {
            try
            {
                _ReturnedAsyncResult = DeviceAccess.DeviceModel.BeginCreateSubscription(requestedUpdateRate, ODataChangeCallback, CallBackTools, string.Empty);
            }
            catch (FdiTimeoutException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiUnexpectedErrorException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiNothingToDoException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiInvalidSubscriptionIdException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiTooManySubscriptionsException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiTooManyOperationsException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (Exception ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Must follow a successful BeginCreateSubscription, since it ends whatever
        /// ReturnedAsyncResult currently holds; on success the new id is stored in
        /// ReturnedSubscriptionId.
        /// </summary>
        public bool EndCreateSubscription()
        {
            try
            {
                ReturnedSubscriptionId = DeviceAccess.DeviceModel.EndCreateSubscription(ReturnedAsyncResult);
            }
            catch (FdiTimeoutException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiNothingToDoException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiInvalidSubscriptionIdException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiTooManySubscriptionsException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiUnexpectedErrorException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiTooManyOperationsException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (Exception ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Discards any earlier item list, so items must be added again before each subscribe.
        /// </summary>
        public void CreateItemList()
        {
            SubscribeItemList = new FdiList<MonitoredItemSpecifier>();
        }

        /// <summary>
        /// Builds a NodeSpecifier from the path and the online-model flag, wraps it with the
        /// attribute, client handle and sampling interval, and appends it. A null or empty path
        /// only sets ExceptionMessage and adds nothing. Calling this before CreateItemList makes
        /// the Add fail; that exception, like any other here, is caught and only its message kept.
        /// </summary>
        public void AddParameterToItemList(string path, AttributeType attribute, uint clientHandle, uint samplingInterval, bool useDeviceOnlineModel)
        {
            try
            {
                if (path == null)
                {
                    ExceptionMessage = "Please enter valid node path";
                    return;
                }

                if (path.Length == 0)
                {
                    ExceptionMessage = "Please enter valid node path";
                    return;
                }

                NodeSpecifier nodeSpecifier = new NodeSpecifier(path, useDeviceOnlineModel);


                MonitoredItemSpecifier monitoredItemSpecifier = new MonitoredItemSpecifier(nodeSpecifier, attribute, clientHandle, samplingInterval);

                SubscribeItemList.Add(monitoredItemSpecifier);
            }
            catch (FdiTimeoutException ex)
            {
                ExceptionMessage = ex.Message;
            }
            catch (FdiUnexpectedErrorException ex)
            {
                ExceptionMessage = ex.Message;
            }
            catch (FdiNothingToDoException ex)
            {
                ExceptionMessage = ex.Message;
            }
            catch (FdiInvalidSubscriptionIdException ex)
            {
                ExceptionMessage = ex.Message;
            }
            catch (FdiTooManySubscriptionsException ex)
            {
                ExceptionMessage = ex.Message;
            }
            catch (FdiTooManyOperationsException ex)
            {
                ExceptionMessage = ex.Message;
            }
            catch (Exception ex)
            {
                ExceptionMessage = ex.Message;
            }
        }

        /// <summary>
        /// Unlike the create, unsubscribe and delete wrappers, this does not wait on a callback
        /// helper: the callback goes to the device model, and EndSubscribe is called right after
        /// BeginSubscribe returns.
        /// </summary>
        public bool Subscribe(AsyncCallback CallBackTools)
        {
            if (!BeginSubscribe(CallBackTools))
            {
                return false;
            }

            if (!EndSubscribe())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends ReturnedSubscriptionId and the whole SubscribeItemList, so CreateSubscription and
        /// the list-building steps must come first.
        /// </summary>
        public bool BeginSubscribe(AsyncCallback CallBackTools)
        {
            try
            {
                _ReturnedAsyncResult = DeviceAccess.DeviceModel.BeginSubscribe(ReturnedSubscriptionId, SubscribeItemList, false, CallBackTools, string.Empty);
            }
            catch (FdiTimeoutException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiUnexpectedErrorException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiNothingToDoException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiInvalidSubscriptionIdException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiTooManySubscriptionsException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiTooManyOperationsException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (Exception ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stores the device model's results, which AddItemIdToUnSubscribeList later reads by the
        /// same index as SubscribeItemList; on failure the previous results stay in place.
        /// </summary>
        public bool EndSubscribe()
        {
            try
            {
                SubscribeResults = DeviceAccess.DeviceModel.EndSubscribe(ReturnedAsyncResult);
            }
            catch (FdiTimeoutException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiUnexpectedErrorException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiNothingToDoException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiInvalidSubscriptionIdException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiTooManySubscriptionsException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiTooManyOperationsException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (Exception ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Replaces any earlier unsubscribe list; fill it with AddItemIdToUnSubscribeList before
        /// calling UnSubscribe.
        /// </summary>
        public void CreateUnSubscribeItemList()
        {
            UnSubscribeItemList = new FdiList<MonitoredItemId>();
        }

        /// <summary>
        /// Maps a client handle to the monitored item id the device returned for it: the first
        /// SubscribeItemList entry with that handle gives an index, and SubscribeResults at that
        /// index supplies the id. With handles [10, 20] and id 20, index 1 is found and
        /// SubscribeResults[1].MonitoredItemId is added. No match adds nothing. Exceptions here are
        /// not caught, so SubscribeResults must exist and reach the matched index.
        /// </summary>
        public void AddItemIdToUnSubscribeList(int id)
        {
            for (int i = 0; i < SubscribeItemList.Count; i++)
            {
                if (SubscribeItemList[i].ClientHandle == id)
                {
                    UnSubscribeItemList.Add(SubscribeResults[i].MonitoredItemId);
                    break;
                }
            }
        }

        /// <summary>
        /// Same reset, begin, wait and end chain as CreateSubscription, with "UnSubscribing" as the
        /// async state; the result of EndUnSubscribe is returned directly.
        /// </summary>
        public bool UnSubscribe(ICallBackTools CallBackTools, ref bool terminateRunningTest)
        {
            CallBackTools.Clear();

            if (!BeginUnSubscribe(CallBackTools.GetCallBackDelegate(), "UnSubscribing"))
            {
                return false;
            }

            if (!CallBackTools.WaitForCallback())
            {
                return false;
            }

            return EndUnSubscribe();
        }

        /// <summary>
        /// Asks the device model to remove the items in UnSubscribeItemList from the subscription
        /// held in ReturnedSubscriptionId.
        /// </summary>
        public bool BeginUnSubscribe(AsyncCallback CallBackTools, object asyncState)
        {
            try
            {
                ReturnedAsyncResult = DeviceAccess.DeviceModel.BeginUnsubscribe(ReturnedSubscriptionId, UnSubscribeItemList, CallBackTools, asyncState);
            }
            catch (FdiTimeoutException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiUnexpectedErrorException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiNothingToDoException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiInvalidSubscriptionIdException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiTooManySubscriptionsException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiTooManyOperationsException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (Exception ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stores the device model's results in UnsubscribeResults; on failure the previous results
        /// stay in place.
        /// </summary>
        public bool EndUnSubscribe()
        {
            try
            {
                UnsubscribeResults = DeviceAccess.DeviceModel.EndUnsubscribe(ReturnedAsyncResult);
            }
            catch (FdiTimeoutException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiUnexpectedErrorException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiNothingToDoException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiInvalidSubscriptionIdException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiTooManySubscriptionsException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiTooManyOperationsException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (Exception ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same reset, begin, wait and end chain, with "Delete Subscription" as the async state.
        /// </summary>
        public bool DeleteSubscription(ICallBackTools CallBackTools)
        {
            CallBackTools.Clear();

            if (!BeginDeleteSubscription(CallBackTools.GetCallBackDelegate(), "Delete Subscription"))
            {
                return false;
            }

            if (!CallBackTools.WaitForCallback())
            {
                return false;
            }

            if (!EndDeleteSubscription())
            {
                return false;
            }

            return true;
        }

        public bool BeginDeleteSubscription(AsyncCallback CallBackTools, object asyncState)
        {
            try
            {
                ReturnedAsyncResult = DeviceAccess.DeviceModel.BeginDeleteSubscription(ReturnedSubscriptionId, CallBackTools, asyncState);
            }
            catch (FdiTimeoutException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiUnexpectedErrorException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiNothingToDoException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiInvalidSubscriptionIdException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiTooManySubscriptionsException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiTooManyOperationsException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (Exception ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Ends the deletion and, only on success, clears ReturnedSubscriptionId so later calls no
        /// longer send the deleted id.
        /// </summary>
        public bool EndDeleteSubscription()
        {
            try
            {
                DeviceAccess.DeviceModel.EndDeleteSubscription(ReturnedAsyncResult);
            }
            catch (FdiTimeoutException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiUnexpectedErrorException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiNothingToDoException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiInvalidSubscriptionIdException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiTooManySubscriptionsException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiTooManyOperationsException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (Exception ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            ReturnedSubscriptionId = null;
            return true;
        }

        /// <summary>
        /// Drops all queued notifications and rewinds the read position.
        /// </summary>
        public void ClearSubscribeData()
        {
            SubscribeDataList.Clear();
            _SubscribeDataPointer = 0;
        }

        /// <summary>
        /// Rewinds without dropping data, so records already passed can be scanned again, for
        /// example for another client handle.
        /// </summary>
        public void ResetSubscribeDataPointer()
        {
            _SubscribeDataPointer = 0;
        }

        /// <summary>
        /// Scans forward from the shared position for the first record holding a value for
        /// clientHandle. It returns that value with the record's timestamp in timeStamp and leaves
        /// the position just past that record; records without the handle are passed over for good.
        /// With records A(handles 1, 2), B(2), C(1) and the position at 0, asking for 1 returns A's
        /// value, then C's. Asking for 2 next returns null, because the position is already at the
        /// end. timeStamp is left unchanged when nothing is found.
        /// </summary>
        public ChangeNotificationData GetNextSubscribeData(int clientHandle, ref long timeStamp)
        {
            while (_SubscribeDataPointer < SubscribeDataList.Count)
            {
                SubscribeData SubscribeData = SubscribeDataList[_SubscribeDataPointer];

                LastAccessedSubscribeData = SubscribeData;

                foreach (ChangeNotificationData val in SubscribeData.Values)
                {
                    if (val.ClientHandle == clientHandle)
                    {
                        timeStamp = SubscribeData.TimeStamp;
                        _SubscribeDataPointer++;
                        return val;
                    }
                }
                _SubscribeDataPointer++;
            }
            LastAccessedSubscribeData = null;
            return null;
        }

        /// <summary>
        /// Appends each notification as it arrives; DateTime ticks are 100 ns, so dividing by 10000
        /// stamps the record in milliseconds of local time.
        /// </summary>
        public void DataChange(SubscriptionId subscriptionId, FdiList<ChangeNotificationData> values)
        {
            SubscribeDataList.Add(
                new SubscribeData(
                    DateTime.Now.Ticks / 10000,
                    subscriptionId,
                    values
                ));
        }
    }
}

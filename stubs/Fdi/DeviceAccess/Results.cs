// Stand-in for the FDI host's interfaces and data types, written from the plug-in's callers
// (not the host's own code): the per-node results of browse, read, write, subscribe and
// unsubscribe, the data change notification and its callback.
using System;
using Fdi.DataTypes;

namespace Fdi.DeviceAccess
{
    /// <summary>
    /// Called by the host with the changed values of the monitored items of a subscription.
    /// </summary>
    /// <param name="subscriptionId">The subscription the items belong to.</param>
    /// <param name="values">One notification per changed item.</param>
    public delegate void DataChangeCallback(SubscriptionId subscriptionId, FdiList<ChangeNotificationData> values);

    /// <summary>One child node found by a browse (the callers only count and keep them).</summary>
    [Serializable]
    public class BrowseResult
    {
    }

    /// <summary>The outcome of reading one node.</summary>
    [Serializable]
    public class ReadResult
    {
        /// <summary>Creates a read result.</summary>
        /// <param name="value">The value read, or null when the read failed.</param>
        /// <param name="statusCode">Result of the read.</param>
        public ReadResult(DataValue value, StatusCode statusCode)
        {
            Value = value;
            StatusCode = statusCode;
        }

        /// <summary>The value read, or null when the read failed.</summary>
        public DataValue Value { get; private set; }

        /// <summary>Result of the read.</summary>
        public StatusCode StatusCode { get; private set; }
    }

    /// <summary>The outcome of writing one node.</summary>
    [Serializable]
    public class WriteResult
    {
        /// <summary>Creates a write result.</summary>
        /// <param name="resultCode">Result of the write.</param>
        public WriteResult(StatusCode resultCode)
        {
            ResultCode = resultCode;
        }

        /// <summary>Result of the write.</summary>
        public StatusCode ResultCode { get; private set; }
    }

    /// <summary>The outcome of adding one monitored item to a subscription.</summary>
    [Serializable]
    public class SubscribeResult
    {
        /// <summary>Creates a subscribe result.</summary>
        /// <param name="monitoredItemId">Id of the new monitored item, or null when it was not added.</param>
        public SubscribeResult(MonitoredItemId monitoredItemId)
        {
            MonitoredItemId = monitoredItemId;
        }

        /// <summary>Id of the new monitored item, or null when it was not added.</summary>
        public MonitoredItemId MonitoredItemId { get; private set; }
    }

    /// <summary>The outcome of removing one monitored item from a subscription (the callers only keep them).</summary>
    [Serializable]
    public class UnsubscribeResult
    {
    }

    /// <summary>A change of one monitored item (the callers read only which item changed).</summary>
    [Serializable]
    public class ChangeNotificationData
    {
        /// <summary>Creates a notification.</summary>
        /// <param name="clientHandle">The client handle given when the item was subscribed.</param>
        public ChangeNotificationData(uint clientHandle)
        {
            ClientHandle = clientHandle;
        }

        /// <summary>The client handle given when the item was subscribed.</summary>
        public uint ClientHandle { get; private set; }
    }
}

// Stand-in for the FDI host and device (a plain test and demo host, not the real host program):
// the in-memory device model holding node values by path, with browse, read, write and
// subscriptions.
using System;
using System.Collections.Generic;
using System.Linq;
using Fdi.DataTypes;
using Fdi.DeviceAccess;

namespace Fdi.StandIn
{
    /// <summary>
    /// Node values by path ("/ParameterSet/&lt;name&gt;"). Reading an unknown path gives
    /// <see cref="StatusCode.BadNodeIdUnknown"/>; writing stores the value and notifies the
    /// subscribers of the node. Created by <see cref="StandInDeviceAccess"/>.
    /// </summary>
    public class StandInDeviceModel : IDeviceModel
    {
        /// <summary>Path of the node that holds the device parameters.</summary>
        public const string ParameterSetPath = "/ParameterSet";

        private readonly object _sync = new object();
        private readonly StandInDeviceAccess _owner;
        private readonly Dictionary<string, Node> _nodes = new Dictionary<string, Node>(StringComparer.Ordinal);
        private readonly Dictionary<uint, Subscription> _subscriptions = new Dictionary<uint, Subscription>();
        private uint _lastSubscriptionId;
        private uint _lastMonitoredItemId;

        internal StandInDeviceModel(StandInDeviceAccess owner)
        {
            _owner = owner;
        }

        /// <summary>Turns a parameter name into its path ("PV" gives "/ParameterSet/PV"); a path starting with "/" is kept.</summary>
        /// <param name="nameOrPath">A parameter name or a full path.</param>
        public static string ToPath(string nameOrPath)
        {
            if (string.IsNullOrEmpty(nameOrPath))
            {
                throw new ArgumentException("A parameter name or node path is required.", "nameOrPath");
            }

            return nameOrPath.StartsWith("/", StringComparison.Ordinal) ? nameOrPath : ParameterSetPath + "/" + nameOrPath;
        }

        /// <summary>
        /// Wraps a plain value as a DataValue: bool, int (and smaller signed types), uint (and
        /// smaller unsigned types), float, string, DateTime and TimeSpan; a DataValue is kept as
        /// it is.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <exception cref="ArgumentException">The value has another type.</exception>
        public static DataValue ToDataValue(object value)
        {
            if (value == null || value is DataValue)
            {
                return (DataValue)value;
            }

            if (value is bool) return new BooleanValue((bool)value);
            if (value is int || value is short || value is sbyte) return new IntValue(Convert.ToInt32(value));
            if (value is uint || value is ushort || value is byte) return new UIntValue(Convert.ToUInt32(value));
            if (value is float) return new FloatValue((float)value);
            if (value is string) return new StringValue((string)value);
            if (value is DateTime) return new DateTimeValue((DateTime)value);
            if (value is TimeSpan) return new TimeSpanValue((TimeSpan)value);

            throw new ArgumentException("No DataValue type for " + value.GetType().FullName + ".", "value");
        }

        /// <summary>Sets the value of a node, creating the node if needed, and notifies its subscribers.</summary>
        /// <param name="nameOrPath">A parameter name or a full path.</param>
        /// <param name="value">The value (see <see cref="ToDataValue"/>).</param>
        public void SetValue(string nameOrPath, object value)
        {
            string path = ToPath(nameOrPath);
            DataValue dataValue = ToDataValue(value);
            List<Action> notifications = new List<Action>();
            lock (_sync)
            {
                GetOrAddNode(path).Value = dataValue;
                CollectNotifications(path, notifications);
            }

            PostAll(notifications);
        }

        /// <summary>Returns the value of a node as a plain .NET value, or null when there is no such node.</summary>
        /// <param name="nameOrPath">A parameter name or a full path.</param>
        public object GetValue(string nameOrPath)
        {
            string path = ToPath(nameOrPath);
            lock (_sync)
            {
                Node node;
                return _nodes.TryGetValue(path, out node) && node.Value != null ? node.Value.Value : null;
            }
        }

        /// <summary>
        /// Sets the status of a node, creating the node if needed, and notifies its subscribers.
        /// While the status is bad, reads and writes of the node return it; Good clears it.
        /// </summary>
        /// <param name="nameOrPath">A parameter name or a full path.</param>
        /// <param name="status">The status.</param>
        public void SetStatus(string nameOrPath, StatusCode status)
        {
            string path = ToPath(nameOrPath);
            List<Action> notifications = new List<Action>();
            lock (_sync)
            {
                GetOrAddNode(path).Status = status;
                CollectNotifications(path, notifications);
            }

            PostAll(notifications);
        }

        /// <summary>Starts listing the children of a node (the empty path is the root).</summary>
        public IAsyncResult BeginBrowse(NodeSpecifier node, AsyncCallback callback, object asyncState)
        {
            return _owner.Start("Browse", () => Browse(node), callback, asyncState);
        }

        /// <summary>Ends a browse; throws FdiInvalidNodeException for a path with no node.</summary>
        public FdiList<BrowseResult> EndBrowse(IAsyncResult asyncResult)
        {
            return StandInAsyncResult.End<FdiList<BrowseResult>>(asyncResult, "Browse");
        }

        /// <summary>Starts reading nodes; the option flag and maxAge are ignored.</summary>
        public IAsyncResult BeginRead(FdiList<ReadSpecifier> readSpecifiers, bool readOption, uint maxAge, AsyncCallback callback, object asyncState)
        {
            return _owner.Start("Read", () => Read(readSpecifiers), callback, asyncState);
        }

        /// <summary>Ends a read: one result per specifier, BadNodeIdUnknown for an unknown path.</summary>
        public FdiList<ReadResult> EndRead(IAsyncResult asyncResult)
        {
            return StandInAsyncResult.End<FdiList<ReadResult>>(asyncResult, "Read");
        }

        /// <summary>Starts writing nodes; the option flag is ignored. Written values are stored and notified.</summary>
        public IAsyncResult BeginWrite(FdiList<WriteSpecifier> writeSpecifiers, bool writeOption, AsyncCallback callback, object asyncState)
        {
            return _owner.Start("Write", () => Write(writeSpecifiers), callback, asyncState);
        }

        /// <summary>Ends a write: one result per specifier.</summary>
        public FdiList<WriteResult> EndWrite(IAsyncResult asyncResult)
        {
            return StandInAsyncResult.End<FdiList<WriteResult>>(asyncResult, "Write");
        }

        /// <summary>Starts creating a subscription; the update rate is ignored (changes are sent when they happen).</summary>
        public IAsyncResult BeginCreateSubscription(uint requestedUpdateRate, DataChangeCallback dataChangeCallback, AsyncCallback callback, object asyncState)
        {
            return _owner.Start("CreateSubscription", () => CreateSubscription(dataChangeCallback), callback, asyncState);
        }

        /// <summary>Ends creating a subscription and returns its id.</summary>
        public SubscriptionId EndCreateSubscription(IAsyncResult asyncResult)
        {
            return StandInAsyncResult.End<SubscriptionId>(asyncResult, "CreateSubscription");
        }

        /// <summary>
        /// Starts adding monitored items; a notice for each added item is sent to the
        /// subscription's callback right away, later ones when the item changes.
        /// </summary>
        public IAsyncResult BeginSubscribe(SubscriptionId subscriptionId, FdiList<MonitoredItemSpecifier> monitoredItems, bool subscribeOption, AsyncCallback callback, object asyncState)
        {
            return _owner.Start("Subscribe", () => Subscribe(subscriptionId, monitoredItems), callback, asyncState);
        }

        /// <summary>Ends adding monitored items: one result per item, with no id for an unknown path.</summary>
        public FdiList<SubscribeResult> EndSubscribe(IAsyncResult asyncResult)
        {
            return StandInAsyncResult.End<FdiList<SubscribeResult>>(asyncResult, "Subscribe");
        }

        /// <summary>Starts removing monitored items.</summary>
        public IAsyncResult BeginUnsubscribe(SubscriptionId subscriptionId, FdiList<MonitoredItemId> monitoredItemIds, AsyncCallback callback, object asyncState)
        {
            return _owner.Start("Unsubscribe", () => Unsubscribe(subscriptionId, monitoredItemIds), callback, asyncState);
        }

        /// <summary>Ends removing monitored items: one result per item.</summary>
        public FdiList<UnsubscribeResult> EndUnsubscribe(IAsyncResult asyncResult)
        {
            return StandInAsyncResult.End<FdiList<UnsubscribeResult>>(asyncResult, "Unsubscribe");
        }

        /// <summary>Starts deleting a subscription.</summary>
        public IAsyncResult BeginDeleteSubscription(SubscriptionId subscriptionId, AsyncCallback callback, object asyncState)
        {
            return _owner.Start("DeleteSubscription", () => DeleteSubscription(subscriptionId), callback, asyncState);
        }

        /// <summary>Ends deleting a subscription; throws FdiInvalidSubscriptionIdException for an unknown id.</summary>
        public void EndDeleteSubscription(IAsyncResult asyncResult)
        {
            StandInAsyncResult.End<object>(asyncResult, "DeleteSubscription");
        }

        private FdiList<BrowseResult> Browse(NodeSpecifier node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            string path = (node.NodePath ?? string.Empty).TrimEnd('/');
            string prefix = path + "/";
            FdiList<BrowseResult> results = new FdiList<BrowseResult>();
            lock (_sync)
            {
                if (path.Length > 0 && !_nodes.ContainsKey(path) && !_nodes.Keys.Any(p => p.StartsWith(prefix, StringComparison.Ordinal)))
                {
                    throw new FdiInvalidNodeException("No node at '" + path + "'.");
                }

                IEnumerable<string> children = _nodes.Keys
                    .Where(p => p.StartsWith(prefix, StringComparison.Ordinal) && p.Length > prefix.Length)
                    .Select(p => p.Substring(prefix.Length).Split('/')[0])
                    .Distinct();
                foreach (string child in children)
                {
                    results.Add(new BrowseResult());
                }
            }

            return results;
        }

        private FdiList<ReadResult> Read(FdiList<ReadSpecifier> readSpecifiers)
        {
            if (readSpecifiers == null || readSpecifiers.Count == 0)
            {
                throw new FdiNothingToDoException("The read list is empty.");
            }

            FdiList<ReadResult> results = new FdiList<ReadResult>();
            lock (_sync)
            {
                foreach (ReadSpecifier specifier in readSpecifiers)
                {
                    NodeSpecifier nodeSpecifier = specifier == null ? null : specifier.Node;
                    Node node = Find(nodeSpecifier);
                    if (node == null)
                    {
                        results.Add(new ReadResult(null, StatusCode.BadNodeIdUnknown));
                    }
                    else if (node.Status != StatusCode.Good)
                    {
                        results.Add(new ReadResult(null, node.Status));
                    }
                    else
                    {
                        results.Add(new ReadResult(node.Value, StatusCode.Good));
                    }
                }
            }

            return results;
        }

        private FdiList<WriteResult> Write(FdiList<WriteSpecifier> writeSpecifiers)
        {
            if (writeSpecifiers == null || writeSpecifiers.Count == 0)
            {
                throw new FdiNothingToDoException("The write list is empty.");
            }

            FdiList<WriteResult> results = new FdiList<WriteResult>();
            List<Action> notifications = new List<Action>();
            lock (_sync)
            {
                foreach (WriteSpecifier specifier in writeSpecifiers)
                {
                    NodeSpecifier nodeSpecifier = specifier == null ? null : specifier.Node;
                    Node node = Find(nodeSpecifier);
                    if (node == null)
                    {
                        results.Add(new WriteResult(StatusCode.BadNodeIdUnknown));
                    }
                    else if (node.Status != StatusCode.Good)
                    {
                        results.Add(new WriteResult(node.Status));
                    }
                    else if (specifier.Value == null)
                    {
                        results.Add(new WriteResult(StatusCode.BadTypeMismatch));
                    }
                    else
                    {
                        node.Value = specifier.Value;
                        results.Add(new WriteResult(StatusCode.Good));
                        CollectNotifications(nodeSpecifier.NodePath, notifications);
                    }
                }
            }

            PostAll(notifications);
            return results;
        }

        private SubscriptionId CreateSubscription(DataChangeCallback dataChangeCallback)
        {
            if (dataChangeCallback == null)
            {
                throw new ArgumentNullException("dataChangeCallback");
            }

            lock (_sync)
            {
                Subscription subscription = new Subscription(new SubscriptionId(++_lastSubscriptionId), dataChangeCallback);
                _subscriptions.Add(subscription.Id.Value, subscription);
                return subscription.Id;
            }
        }

        private FdiList<SubscribeResult> Subscribe(SubscriptionId subscriptionId, FdiList<MonitoredItemSpecifier> monitoredItems)
        {
            if (monitoredItems == null || monitoredItems.Count == 0)
            {
                throw new FdiNothingToDoException("The monitored item list is empty.");
            }

            FdiList<SubscribeResult> results = new FdiList<SubscribeResult>();
            FdiList<ChangeNotificationData> initialValues = new FdiList<ChangeNotificationData>();
            Subscription subscription;
            lock (_sync)
            {
                subscription = GetSubscription(subscriptionId);
                foreach (MonitoredItemSpecifier item in monitoredItems)
                {
                    Node node = item == null ? null : Find(item.Node);
                    if (node == null)
                    {
                        results.Add(new SubscribeResult(null));
                        continue;
                    }

                    MonitoredItemId id = new MonitoredItemId(++_lastMonitoredItemId);
                    subscription.Items.Add(id.Value, new MonitoredItem(item.Node.NodePath, item.ClientHandle));
                    results.Add(new SubscribeResult(id));
                    initialValues.Add(new ChangeNotificationData(item.ClientHandle));
                }
            }

            if (initialValues.Count > 0)
            {
                _owner.Post(() => subscription.Callback(subscription.Id, initialValues));
            }

            return results;
        }

        private FdiList<UnsubscribeResult> Unsubscribe(SubscriptionId subscriptionId, FdiList<MonitoredItemId> monitoredItemIds)
        {
            if (monitoredItemIds == null || monitoredItemIds.Count == 0)
            {
                throw new FdiNothingToDoException("The monitored item id list is empty.");
            }

            FdiList<UnsubscribeResult> results = new FdiList<UnsubscribeResult>();
            lock (_sync)
            {
                Subscription subscription = GetSubscription(subscriptionId);
                foreach (MonitoredItemId id in monitoredItemIds)
                {
                    if (id != null)
                    {
                        subscription.Items.Remove(id.Value);
                    }

                    results.Add(new UnsubscribeResult());
                }
            }

            return results;
        }

        private object DeleteSubscription(SubscriptionId subscriptionId)
        {
            lock (_sync)
            {
                _subscriptions.Remove(GetSubscription(subscriptionId).Id.Value);
            }

            return null;
        }

        private Subscription GetSubscription(SubscriptionId subscriptionId)
        {
            Subscription subscription;
            if (subscriptionId == null || !_subscriptions.TryGetValue(subscriptionId.Value, out subscription))
            {
                throw new FdiInvalidSubscriptionIdException("No subscription with id " + (subscriptionId == null ? "null" : subscriptionId.ToString()) + ".");
            }

            return subscription;
        }

        private Node Find(NodeSpecifier nodeSpecifier)
        {
            Node node;
            return nodeSpecifier != null && nodeSpecifier.NodePath != null && _nodes.TryGetValue(nodeSpecifier.NodePath, out node) ? node : null;
        }

        private Node GetOrAddNode(string path)
        {
            Node node;
            if (!_nodes.TryGetValue(path, out node))
            {
                node = new Node();
                _nodes.Add(path, node);
            }

            return node;
        }

        /// <summary>
        /// Adds to <paramref name="notifications"/> the notice of a change to every monitored item on
        /// the node. Called holding the lock; the notifications are posted after it is released.
        /// </summary>
        private void CollectNotifications(string path, List<Action> notifications)
        {
            foreach (Subscription subscription in _subscriptions.Values)
            {
                FdiList<ChangeNotificationData> values = new FdiList<ChangeNotificationData>();
                foreach (MonitoredItem item in subscription.Items.Values)
                {
                    if (item.Path == path)
                    {
                        values.Add(new ChangeNotificationData(item.ClientHandle));
                    }
                }

                if (values.Count > 0)
                {
                    Subscription target = subscription;
                    notifications.Add(() => target.Callback(target.Id, values));
                }
            }
        }

        private void PostAll(List<Action> notifications)
        {
            foreach (Action notification in notifications)
            {
                _owner.Post(notification);
            }
        }

        private sealed class Node
        {
            public DataValue Value;
            public StatusCode Status = StatusCode.Good;
        }

        private sealed class MonitoredItem
        {
            public MonitoredItem(string path, uint clientHandle)
            {
                Path = path;
                ClientHandle = clientHandle;
            }

            public string Path { get; private set; }

            public uint ClientHandle { get; private set; }
        }

        private sealed class Subscription
        {
            public Subscription(SubscriptionId id, DataChangeCallback callback)
            {
                Id = id;
                Callback = callback;
                Items = new Dictionary<uint, MonitoredItem>();
            }

            public SubscriptionId Id { get; private set; }

            public DataChangeCallback Callback { get; private set; }

            public Dictionary<uint, MonitoredItem> Items { get; private set; }
        }
    }
}

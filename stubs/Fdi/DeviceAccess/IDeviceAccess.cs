// Stand-in for the FDI host's interfaces and data types, written from the plug-in's callers
// (not the host's own code): the device access the host hands to a user interface plug-in.
// Every operation is an asynchronous Begin/End pair: Begin takes an AsyncCallback and a state
// object and returns an IAsyncResult; the callback runs when the operation completes, and End,
// given that IAsyncResult, returns the result or throws the operation's error.
using System;
using Fdi;

namespace Fdi.DeviceAccess
{
    /// <summary>
    /// Access to one device: its device model (nodes), locks, and direct (raw command) access.
    /// </summary>
    public interface IDeviceAccess
    {
        /// <summary>Browse, read, write and subscribe to the nodes of the device.</summary>
        IDeviceModel DeviceModel { get; }

        /// <summary>Take and release locks on nodes.</summary>
        IAccessControl AccessControl { get; }

        /// <summary>Send raw protocol commands to the device.</summary>
        IDirectAccess DirectAccess { get; }
    }

    /// <summary>
    /// The nodes of a device, addressed by path (for example "/ParameterSet/PV").
    /// </summary>
    public interface IDeviceModel
    {
        /// <summary>Starts listing the children of a node.</summary>
        /// <param name="node">The node whose children are listed.</param>
        /// <param name="callback">Called when the browse completes.</param>
        /// <param name="asyncState">Any object; returned as IAsyncResult.AsyncState.</param>
        IAsyncResult BeginBrowse(NodeSpecifier node, AsyncCallback callback, object asyncState);

        /// <summary>Ends a browse and returns the children of the node.</summary>
        /// <param name="asyncResult">The result returned by BeginBrowse.</param>
        FdiList<BrowseResult> EndBrowse(IAsyncResult asyncResult);

        /// <summary>Starts reading nodes.</summary>
        /// <param name="readSpecifiers">The nodes and attributes to read.</param>
        /// <param name="readOption">Option flag the callers pass through; its meaning belongs to the host.</param>
        /// <param name="maxAge">Largest accepted age of a cached value, in milliseconds.</param>
        /// <param name="callback">Called when the read completes.</param>
        /// <param name="asyncState">Any object; returned as IAsyncResult.AsyncState.</param>
        IAsyncResult BeginRead(FdiList<ReadSpecifier> readSpecifiers, bool readOption, uint maxAge, AsyncCallback callback, object asyncState);

        /// <summary>Ends a read and returns one result per read specifier, in the same order.</summary>
        /// <param name="asyncResult">The result returned by BeginRead.</param>
        FdiList<ReadResult> EndRead(IAsyncResult asyncResult);

        /// <summary>Starts writing nodes.</summary>
        /// <param name="writeSpecifiers">The nodes and values to write.</param>
        /// <param name="writeOption">Option flag the callers pass through; its meaning belongs to the host.</param>
        /// <param name="callback">Called when the write completes.</param>
        /// <param name="asyncState">Any object; returned as IAsyncResult.AsyncState.</param>
        IAsyncResult BeginWrite(FdiList<WriteSpecifier> writeSpecifiers, bool writeOption, AsyncCallback callback, object asyncState);

        /// <summary>Ends a write and returns one result per write specifier, in the same order.</summary>
        /// <param name="asyncResult">The result returned by BeginWrite.</param>
        FdiList<WriteResult> EndWrite(IAsyncResult asyncResult);

        /// <summary>Starts creating a subscription.</summary>
        /// <param name="requestedUpdateRate">Requested update rate in milliseconds.</param>
        /// <param name="dataChangeCallback">Called with the changed values of the subscription's items.</param>
        /// <param name="callback">Called when the subscription is created.</param>
        /// <param name="asyncState">Any object; returned as IAsyncResult.AsyncState.</param>
        IAsyncResult BeginCreateSubscription(uint requestedUpdateRate, DataChangeCallback dataChangeCallback, AsyncCallback callback, object asyncState);

        /// <summary>Ends creating a subscription and returns its id.</summary>
        /// <param name="asyncResult">The result returned by BeginCreateSubscription.</param>
        SubscriptionId EndCreateSubscription(IAsyncResult asyncResult);

        /// <summary>Starts adding monitored items to a subscription.</summary>
        /// <param name="subscriptionId">The subscription.</param>
        /// <param name="monitoredItems">The nodes to watch.</param>
        /// <param name="subscribeOption">Option flag the callers pass through; its meaning belongs to the host.</param>
        /// <param name="callback">Called when the items are added.</param>
        /// <param name="asyncState">Any object; returned as IAsyncResult.AsyncState.</param>
        IAsyncResult BeginSubscribe(SubscriptionId subscriptionId, FdiList<MonitoredItemSpecifier> monitoredItems, bool subscribeOption, AsyncCallback callback, object asyncState);

        /// <summary>Ends adding monitored items and returns one result per item, in the same order.</summary>
        /// <param name="asyncResult">The result returned by BeginSubscribe.</param>
        FdiList<SubscribeResult> EndSubscribe(IAsyncResult asyncResult);

        /// <summary>Starts removing monitored items from a subscription.</summary>
        /// <param name="subscriptionId">The subscription.</param>
        /// <param name="monitoredItemIds">The items to remove.</param>
        /// <param name="callback">Called when the items are removed.</param>
        /// <param name="asyncState">Any object; returned as IAsyncResult.AsyncState.</param>
        IAsyncResult BeginUnsubscribe(SubscriptionId subscriptionId, FdiList<MonitoredItemId> monitoredItemIds, AsyncCallback callback, object asyncState);

        /// <summary>Ends removing monitored items and returns one result per item, in the same order.</summary>
        /// <param name="asyncResult">The result returned by BeginUnsubscribe.</param>
        FdiList<UnsubscribeResult> EndUnsubscribe(IAsyncResult asyncResult);

        /// <summary>Starts deleting a subscription with all its items.</summary>
        /// <param name="subscriptionId">The subscription.</param>
        /// <param name="callback">Called when the subscription is deleted.</param>
        /// <param name="asyncState">Any object; returned as IAsyncResult.AsyncState.</param>
        IAsyncResult BeginDeleteSubscription(SubscriptionId subscriptionId, AsyncCallback callback, object asyncState);

        /// <summary>Ends deleting a subscription.</summary>
        /// <param name="asyncResult">The result returned by BeginDeleteSubscription.</param>
        void EndDeleteSubscription(IAsyncResult asyncResult);
    }

    /// <summary>
    /// Locks on nodes of the device (the empty path locks the whole device).
    /// </summary>
    public interface IAccessControl
    {
        /// <summary>Starts taking a lock on a node.</summary>
        /// <param name="node">The node to lock.</param>
        /// <param name="description">Text describing the lock holder or purpose.</param>
        /// <param name="callback">Called when the lock is taken.</param>
        /// <param name="asyncState">Any object; returned as IAsyncResult.AsyncState.</param>
        IAsyncResult BeginInitLock(NodeSpecifier node, string description, AsyncCallback callback, object asyncState);

        /// <summary>Ends taking a lock.</summary>
        /// <param name="asyncResult">The result returned by BeginInitLock.</param>
        void EndInitLock(IAsyncResult asyncResult);

        /// <summary>Starts releasing a lock on a node.</summary>
        /// <param name="node">The node to unlock.</param>
        /// <param name="callback">Called when the lock is released.</param>
        /// <param name="asyncState">Any object; returned as IAsyncResult.AsyncState.</param>
        IAsyncResult BeginExitLock(NodeSpecifier node, AsyncCallback callback, object asyncState);

        /// <summary>Ends releasing a lock.</summary>
        /// <param name="asyncResult">The result returned by BeginExitLock.</param>
        void EndExitLock(IAsyncResult asyncResult);
    }

    /// <summary>
    /// Raw protocol access to the device. For HART a transfer sends
    /// <c>&lt;TransferSendData xmlns="http://HCF/2012/FDI/PROFILE/HART" COMMAND="n" REQUEST="hex"&gt;</c>
    /// and answers <c>&lt;TransferResultData ... REPLY="hex"/&gt;</c>.
    /// </summary>
    public interface IDirectAccess
    {
        /// <summary>Starts opening direct access.</summary>
        /// <param name="parameters">Host-defined parameters (the callers pass an empty string).</param>
        /// <param name="callback">Called when direct access is open.</param>
        /// <param name="asyncState">Any object; returned as IAsyncResult.AsyncState.</param>
        IAsyncResult BeginInitDirectAccess(string parameters, AsyncCallback callback, object asyncState);

        /// <summary>Ends opening direct access.</summary>
        /// <param name="asyncResult">The result returned by BeginInitDirectAccess.</param>
        void EndInitDirectAccess(IAsyncResult asyncResult);

        /// <summary>Starts sending one command to the device.</summary>
        /// <param name="sendData">The command as protocol XML.</param>
        /// <param name="callback">Called when the reply has arrived.</param>
        /// <param name="asyncState">Any object; returned as IAsyncResult.AsyncState.</param>
        IAsyncResult BeginTransfer(string sendData, AsyncCallback callback, object asyncState);

        /// <summary>Ends a transfer and returns the reply as protocol XML.</summary>
        /// <param name="asyncResult">The result returned by BeginTransfer.</param>
        string EndTransfer(IAsyncResult asyncResult);

        /// <summary>Starts closing direct access.</summary>
        /// <param name="exitOption">Option flag the callers pass through (false); its meaning belongs to the host.</param>
        /// <param name="callback">Called when direct access is closed.</param>
        /// <param name="asyncState">Any object; returned as IAsyncResult.AsyncState.</param>
        IAsyncResult BeginExitDirectAccess(bool exitOption, AsyncCallback callback, object asyncState);

        /// <summary>Ends closing direct access.</summary>
        /// <param name="asyncResult">The result returned by BeginExitDirectAccess.</param>
        void EndExitDirectAccess(IAsyncResult asyncResult);
    }
}

// Stand-in for the FDI host and device (a plain test and demo host, not the real host program):
// the device access handed to the plug-in, joining the in-memory device model, the locks and
// the HART direct access.
using System;
using System.Collections.Generic;
using Fdi.DeviceAccess;

namespace Fdi.StandIn
{
    /// <summary>
    /// An <see cref="IDeviceAccess"/> over an in-memory device. Tests set node values with
    /// <see cref="SetValue"/>, bad statuses with <see cref="SetStatus"/> and HART command replies
    /// with <see cref="SetCommandResponse"/>. By default operations complete on the thread pool,
    /// as a host would; set <see cref="CompleteSynchronously"/> for callbacks that run before the
    /// Begin call returns.
    /// </summary>
    public class StandInDeviceAccess : IDeviceAccess
    {
        private readonly StandInScheduler _scheduler = new StandInScheduler();

        /// <summary>Creates a device with no nodes and no command replies.</summary>
        public StandInDeviceAccess()
        {
            Model = new StandInDeviceModel(this);
            Locks = new StandInAccessControl(this);
            Direct = new StandInDirectAccess(this);
        }

        /// <summary>The device model (node values, subscriptions).</summary>
        public StandInDeviceModel Model { get; private set; }

        /// <summary>The locks.</summary>
        public StandInAccessControl Locks { get; private set; }

        /// <summary>The HART direct access (command replies, recorded transfers).</summary>
        public StandInDirectAccess Direct { get; private set; }

        /// <summary>The device model, as the plug-in sees it.</summary>
        public IDeviceModel DeviceModel
        {
            get { return Model; }
        }

        /// <summary>The locks, as the plug-in sees them.</summary>
        public IAccessControl AccessControl
        {
            get { return Locks; }
        }

        /// <summary>The direct access, as the plug-in sees it.</summary>
        public IDirectAccess DirectAccess
        {
            get { return Direct; }
        }

        /// <summary>
        /// When true, completion callbacks and data change notifications run before the Begin call
        /// (or the value change) returns; when false (the default) they run on the thread pool.
        /// </summary>
        public bool CompleteSynchronously
        {
            get { return _scheduler.CompleteSynchronously; }
            set { _scheduler.CompleteSynchronously = value; }
        }

        /// <summary>
        /// When not null, every operation (device model, locks, direct access) fails with this
        /// exception, rethrown by its End call. Set it back to null to recover.
        /// </summary>
        public Exception Failure { get; set; }

        /// <summary>Exceptions thrown by the plug-in's callbacks so far (caught by the stand-in).</summary>
        public IList<Exception> CallbackErrors
        {
            get { return _scheduler.CallbackErrors; }
        }

        /// <summary>
        /// Sets the value of a node, creating the node if needed, and notifies its subscribers.
        /// </summary>
        /// <param name="nameOrPath">A parameter name ("PV" means "/ParameterSet/PV") or a full path starting with "/".</param>
        /// <param name="value">The value: a bool, integer, float, double, string, DateTime, TimeSpan or a DataValue.</param>
        public void SetValue(string nameOrPath, object value)
        {
            Model.SetValue(nameOrPath, value);
        }

        /// <summary>Returns the value of a node (as a plain .NET value), or null when there is no such node.</summary>
        /// <param name="nameOrPath">A parameter name or a full path.</param>
        public object GetValue(string nameOrPath)
        {
            return Model.GetValue(nameOrPath);
        }

        /// <summary>
        /// Sets the status of a node, creating the node if needed, and notifies its subscribers.
        /// While the status is bad, reads and writes of the node return it; Good clears it.
        /// </summary>
        /// <param name="nameOrPath">A parameter name or a full path.</param>
        /// <param name="status">The status.</param>
        public void SetStatus(string nameOrPath, StatusCode status)
        {
            Model.SetStatus(nameOrPath, status);
        }

        /// <summary>Sets the reply data the device gives to a HART command.</summary>
        /// <param name="command">The command number.</param>
        /// <param name="data">The reply bytes (sent back as the REPLY hex string).</param>
        public void SetCommandResponse(int command, byte[] data)
        {
            Direct.SetCommandResponse(command, data);
        }

        /// <summary>Runs an operation of one of the parts through the shared completion.</summary>
        internal IAsyncResult Start(string operation, Func<object> work, AsyncCallback callback, object asyncState)
        {
            return _scheduler.Start(
                operation,
                () =>
                {
                    Exception failure = Failure;
                    if (failure != null)
                    {
                        throw failure;
                    }

                    return work();
                },
                callback,
                asyncState);
        }

        /// <summary>Delivers a data change notification through the shared completion.</summary>
        internal void Post(Action notification)
        {
            _scheduler.Post(notification);
        }
    }
}

// Stand-in for the FDI host and device (a plain test and demo host, not the real host program):
// the device access handed to the plug-in, joining the in-memory device model, the locks and
// the HART direct access.
using System;
using Fdi.DeviceAccess;

namespace Fdi.StandIn
{
    /// <summary>
    /// An <see cref="IDeviceAccess"/> over an in-memory device. Tests set node values with
    /// <see cref="SetValue"/>, bad statuses with <see cref="SetStatus"/> and HART command replies
    /// with <see cref="SetCommandResponse"/>. Operations complete on the thread pool, as a host's
    /// would.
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
            return _scheduler.Start(operation, work, callback, asyncState);
        }

        /// <summary>Delivers a data change notification through the shared completion.</summary>
        internal void Post(Action notification)
        {
            _scheduler.Post(notification);
        }
    }
}

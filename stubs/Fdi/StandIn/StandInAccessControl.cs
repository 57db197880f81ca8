// Stand-in for the FDI host and device (a plain test and demo host, not the real host program):
// the locks on device nodes. Locks are counted so tests can see what is held; they do not
// block other operations.
using System;
using System.Collections.Generic;
using Fdi.DeviceAccess;

namespace Fdi.StandIn
{
    /// <summary>
    /// Records the locks taken and released by the plug-in (InitLock/ExitLock). Created by
    /// <see cref="StandInDeviceAccess"/>.
    /// </summary>
    public class StandInAccessControl : IAccessControl
    {
        private readonly object _sync = new object();
        private readonly StandInDeviceAccess _owner;
        private readonly List<string> _lockedNodes = new List<string>();

        internal StandInAccessControl(StandInDeviceAccess owner)
        {
            _owner = owner;
        }

        /// <summary>Whether any lock is held.</summary>
        public bool IsLocked
        {
            get
            {
                lock (_sync)
                {
                    return _lockedNodes.Count > 0;
                }
            }
        }

        /// <summary>Starts taking a lock on a node.</summary>
        public IAsyncResult BeginInitLock(NodeSpecifier node, string description, AsyncCallback callback, object asyncState)
        {
            return _owner.Start(
                "InitLock",
                () =>
                {
                    lock (_sync)
                    {
                        _lockedNodes.Add(PathOf(node));
                    }

                    return null;
                },
                callback,
                asyncState);
        }

        /// <summary>Ends taking a lock.</summary>
        public void EndInitLock(IAsyncResult asyncResult)
        {
            StandInAsyncResult.End<object>(asyncResult, "InitLock");
        }

        /// <summary>Starts releasing a lock on a node; releasing a lock that is not held does nothing.</summary>
        public IAsyncResult BeginExitLock(NodeSpecifier node, AsyncCallback callback, object asyncState)
        {
            return _owner.Start(
                "ExitLock",
                () =>
                {
                    lock (_sync)
                    {
                        _lockedNodes.Remove(PathOf(node));
                    }

                    return null;
                },
                callback,
                asyncState);
        }

        /// <summary>Ends releasing a lock.</summary>
        public void EndExitLock(IAsyncResult asyncResult)
        {
            StandInAsyncResult.End<object>(asyncResult, "ExitLock");
        }

        private static string PathOf(NodeSpecifier node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            return node.NodePath ?? string.Empty;
        }
    }
}

using System;
using System.Collections.Generic;
using Fdi.DeviceAccess;

namespace SOLRELIO.FDI
{
    /// <summary>
    /// Tools for InitLock and ExitLock
    /// </summary>
    [Serializable]
    public class LockTools : ILockTools
    {
        /// <summary>
        /// Construct a new LockTools object using the specified IDeviceAccess
        /// </summary>
        /// <param name="DeviceAccess">A IDeviceAccess object that has access to the Device Model of a DTM</param>
        public LockTools(IDeviceAccess DeviceAccess)
        {
            // Starts empty rather than null so callers can read the message before any lock call;
            // no method shown ever sets it again.
            ResultMessage = String.Empty;
            this.DeviceAccess = DeviceAccess;
        }

        /// <summary>
        /// The IAsyncResult returned by the last asynchronous lock call.
        /// </summary>
        private IAsyncResult returnedAsyncResult;

        /// <summary>
        /// IDeviceAccess object whose IDeviceModel would be needed to call LockSetup functions internally
        /// It is set to the corresponding object that was passed as an argument to the object's Constructor
        /// </summary>
        private IDeviceAccess DeviceAccess;

        /// <summary>
        /// This member is used to access the IAsyncResult object that is returned by the DTM
        /// when BeginInitLock is called
        /// </summary>
        /// <remarks>
        /// This is a read-only value returned by BeginInitLock method to be passed into the EndInitLock method.
        /// </remarks>
        public IAsyncResult ReturnedAsyncResult
        {
            get
            {
                return returnedAsyncResult;
            }
        }




        private string v;
        /// <summary>
        /// A result message of the lock operations
        /// </summary>
        public string ResultMessage { get => v; private set => v = value; }


        /// <summary>
        ///  InitLock lock all the nodes for read while operation in between other asynchronous operations.
        /// </summary>
        /// <param name="writeSpecifier">The list of writeSpecifier to be locked</param>
        /// <param name="useDeviceOnlineModel">Specifies if init lock should be applied directly to the device or the device Model</param>
        /// <param name="callBack">Callback tool to wait for invoked async functions.</param>
        /// <param name="terminateRunningTest">Variable used for terminating the test.</param>
        /// <returns> Returns true if the operation has been successfully completed.</returns>
        public bool InitLock(Fdi.FdiList<Fdi.DeviceAccess.WriteSpecifier> writeSpecifier, bool useDeviceOnlineModel,
            ICallBackTools callBack, ref bool terminateRunningTest)
        {           
            // Declared outside the loop but rebuilt for each write specifier, so each node gets
            // its own lock request.
            NodeSpecifier nd=null;
            foreach (Fdi.DeviceAccess.WriteSpecifier w in writeSpecifier)
            {
                nd = new NodeSpecifier(w.Node.NodePath, useDeviceOnlineModel);
                // Each node is locked and completed before the next one starts, because
                // returnedAsyncResult holds only one pending result at a time. Overlapping calls
                // would overwrite it before EndInitLock ran.
                if (!BeginInitLock(nd, callBack.GetCallBackDelegate(), "Beign InitLock"))
                {
                    return false;
                }
                
                // EndInitLock must not run until the callback has fired; a failed wait stops the
                // loop with the earlier nodes still locked.
                if (!callBack.WaitForCallback())
                    return false;

                // A failure partway through leaves the nodes already processed locked; nothing
                // here unlocks them.
                if (!EndInitLock())
                {
                    return false;
                }
            }
            // An empty list locks nothing and still reports success.
            return true;
        }

        /// <summary>
        /// Executes an asynchronous call to the underlying DeviceAccess object in order to call the
        /// BeginInitLock() function.
        /// </summary>
        /// <param name="nodeSpecifier"> NodeSpecifier object. </param>
        /// <param name="callback">The AsyncCallback delegate that is invoked when the asynchronous operation is complete.</param>
        /// <param name="asyncState"> Any object which can be used for identifying or doing something useful in the callback </param>
        /// <returns>True if a result is returned, else False</returns>
        public bool BeginInitLock(NodeSpecifier nodeSpecifier,
                                  AsyncCallback callback, object asyncState)
        {
            try
            {
                // The result is kept in the field so EndInitLock can finish this same call. Any
                // exception from the begin call is turned into false.
                returnedAsyncResult = DeviceAccess.AccessControl.BeginInitLock(nodeSpecifier, "Test Log", callback,
                    asyncState);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Call the EndInitLock() function of the underlying DeviceAccess object
        /// </summary>
        /// <returns>True if successful, False if an exception has occured</returns>
        public bool EndInitLock()
        {
            try
            {
                // Uses whatever result the last Begin call stored, so it must follow BeginInitLock
                // on the same instance.
                DeviceAccess.AccessControl.EndInitLock(returnedAsyncResult);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        ///  ExitLock, marks the end of all nodes for read while operation in between other asynchronous operations.
        /// </summary>
        /// <param name="writeSpecifiers">List of NodeSpecifiers.</param>
        /// <param name="useDeviceOnlineModel">Specifies if init lock should be applied directly to the device or the device Model</param>
        /// <param name="callBack">Callback tool to wait for invoked async functions.</param>
        /// <param name="terminateRunningTest">Variable used for terminating the test.</param>
        /// <returns>Returns true if the operation has been successfully completed.</returns>
        public bool ExitLock(Fdi.FdiList<Fdi.DeviceAccess.WriteSpecifier> writeSpecifiers, bool useDeviceOnlineModel,
            ICallBackTools callBack, ref bool terminateRunningTest)
        {
            NodeSpecifier nd;
            foreach (Fdi.DeviceAccess.WriteSpecifier w in writeSpecifiers)
            {
                // Same per-node order as InitLock: begin, wait for the callback, end, then move to
                // the next node.
                nd = new NodeSpecifier(w.Node.NodePath.ToString(), useDeviceOnlineModel);


                if (!BeginExitLock(nd, callBack.GetCallBackDelegate(), "Beign InitLock"))
                {
                    return false;
                }

                // If the wait fails, the remaining nodes in the list are not unlocked.
                if (!callBack.WaitForCallback())
                    return false;

                if (!EndExitLock())
                {
                    return false;
                }
            }
            // An empty list unlocks nothing and still returns true.
            return true;
        }

        /// <summary>
        /// Executes an asynchronous call to the underlying DeviceAccess object in order to call the
        /// BeginExitLock() function.
        /// </summary>
        /// <param name="nodeSpecifier"> NodeSpecifier object. </param>
        /// <param name="callback">The AsyncCallback delegate that is invoked when the asynchronous operation is complete.</param>
        /// <param name="asyncState"> Any object which can be used for identifying or doing something useful in the callback </param>
        /// <returns>True if a result is returned, else False</returns>
        public bool BeginExitLock(NodeSpecifier nodeSpecifier, AsyncCallback callback, object asyncState)
        {
            try
            {
                // This shares the returnedAsyncResult field with the init-lock calls, so an exit
                // and an init must never overlap on one instance.
                returnedAsyncResult = DeviceAccess.AccessControl.BeginExitLock(nodeSpecifier, callback, asyncState);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Method to Call the EndExitLock of the underlying DeviceAccess object
        /// </summary>
        /// <returns>True if successful, False if an exception has occured</returns>
        public bool EndExitLock()
        {
            try
            {
                // Needs a prior BeginExitLock; an exception from the end call is reported only as
                // false.
                DeviceAccess.AccessControl.EndExitLock(returnedAsyncResult);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }

}

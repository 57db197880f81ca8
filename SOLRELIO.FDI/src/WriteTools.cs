/*
 * Builds a list of parameter writes for an FDI device model and sends them as one asynchronous
 * write. Callers first call CreateWriteList, then add entries with the AddParameterToWriteList
 * overloads, then call Write. Write clears the callback helper, starts BeginWrite with the
 * helper's delegate, waits for the callback and finishes with EndWrite. BeginWrite stores the
 * returned IAsyncResult so that EndWrite can collect the per-node results into ResultList. Either
 * step catches any exception, keeps its message in ExceptionMessage and returns false.
 */
namespace SOLRELIO.FDI
{
    using Fdi;
    using Fdi.DeviceAccess;
    using System;

    [Serializable]
    internal class WriteTools : IWriteTools
    {
        #region Properties

        /// <summary>
        /// Holds the message of the last exception caught by BeginWrite or EndWrite; a successful
        /// call leaves it unchanged.
        /// </summary>
        public string ExceptionMessage { get; set; }
        /// <summary>
        /// Filled only by EndWrite from the device model, so it stays null until a write has
        /// completed through EndWrite.
        /// </summary>
        public FdiList<WriteResult> ResultList
        {
            get { return this.resultList; }
            set { this.resultList = value; }
        }
        private FdiList<WriteResult> resultList;
        /// <summary>
        /// Null until CreateWriteList runs; the AddParameterToWriteList overloads add to it
        /// directly, so CreateWriteList must be called first.
        /// </summary>
        public FdiList<WriteSpecifier> WriteList
        {
            get { return this.writeList; }
            set { this.writeList = value; }
        }
        private FdiList<WriteSpecifier> writeList;
        public string ResultMessage { get; private set; }
        private IDeviceAccess DeviceAccess;
        /// <summary>
        /// Assigned only when the device model's BeginWrite returns; if that call throws, the
        /// previous value, or null, remains.
        /// </summary>
        public IAsyncResult ReturnedAsyncResult { get; private set; }

        #endregion

        #region Primary Methods

        /// <summary>
        /// Create an instance of Write Tools.
        /// </summary>
        /// <param name="DeviceAccess">object to access the device.</param>
        public WriteTools(IDeviceAccess DeviceAccess)
        {
            // ResultMessage starts empty, and no other line here assigns it.
            this.ResultMessage = string.Empty;
            this.DeviceAccess = DeviceAccess;
        }

        /// <summary>
        /// Writes the current write list's nodes to the device.
        /// </summary>
        /// <returns>Whether the method succeeded.</returns>
        public bool Write(ICallBackTools CallBackTools, ref bool terminateRunningTest)
        {
            // The three steps run in a fixed order, and the first one that reports false ends the
            // method with false, skipping the rest.
            CallBackTools.Clear();
            if (!this.BeginWrite(CallBackTools.GetCallBackDelegate(), "Begin Write"))
            {
                return false;
            }
            // EndWrite is reached only after the wait returns true; if the wait returns false,
            // EndWrite is not called and ResultList keeps its previous value.
            if (!CallBackTools.WaitForCallback())
            {
                return false;
            }
            if (!this.EndWrite())
            {
                return false;
            }
            return true;
        }

        #endregion Primary Methods

        #region Action Methods

        /// <summary>
        /// Begin the Write Parameter List process.
        /// We use Begin/End instead of just setting and getting parameter values from the node
        /// so that values that are only written once the node is checked back into the device 
        /// are written correctly.
        /// </summary>
        /// <returns>Whether the method succeeds.</returns>
        public bool BeginWrite(AsyncCallback CallBackTools, object asyncState)
        {
            try
            {
                // The whole WriteList goes out in one request, and the caller's callback and state
                // object are passed straight through to the device model.
                this.ReturnedAsyncResult = this.DeviceAccess.DeviceModel.BeginWrite(this.WriteList, false, CallBackTools, asyncState);
            }
            catch (FdiInvalidNodeException x)
            {
                this.ExceptionMessage = x.Message;
                return false;
            }
            catch (FdiNothingToDoException x)
            {
                this.ExceptionMessage = x.Message;
                return false;
            }
            catch (FdiUnexpectedErrorException x)
            {
                this.ExceptionMessage = x.Message;
                return false;
            }
            catch (FdiLockRequiredException x)
            {
                this.ExceptionMessage = x.Message;
                return false;
            }
            catch (FdiTimeoutException x)
            {
                this.ExceptionMessage = x.Message;
                return false;
            }
            catch (FdiTooManyOperationsException x)
            {
                this.ExceptionMessage = x.Message;
                return false;
            }
            catch (Exception ex)
            {
                // The FDI-specific catches above and this general one all do the same thing: they
                // keep the message and report failure.
                this.ExceptionMessage = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// End the Write process.
        /// </summary>
        /// <returns>Whether the method succeeded.</returns>
        public bool EndWrite()
        {
            try
            {
                // Uses the IAsyncResult saved by BeginWrite on this instance, so a successful
                // BeginWrite must come first.
                this.ResultList = this.DeviceAccess.DeviceModel.EndWrite(this.ReturnedAsyncResult);
            }
            catch (FdiInvalidNodeException x)
            {
                this.ExceptionMessage = x.Message;
                return false;
            }
            catch (FdiNothingToDoException x)
            {
                this.ExceptionMessage = x.Message;
                return false;
            }
            catch (FdiUnexpectedErrorException x)
            {
                this.ExceptionMessage = x.Message;
                return false;
            }
            catch (FdiLockRequiredException x)
            {
                this.ExceptionMessage = x.Message;
                return false;
            }
            catch (FdiTimeoutException x)
            {
                this.ExceptionMessage = x.Message;
                return false;
            }
            catch (FdiTooManyOperationsException x)
            {
                this.ExceptionMessage = x.Message;
                return false;
            }
            catch (Exception ex)
            {
                this.ExceptionMessage = ex.Message;
                return false;
            }
            return true;
        }

        #endregion Action Methods

        #region Write List Methods
        /// <summary>
        /// Instantiates the write parameter list.
        /// </summary>
        public void CreateWriteList()
        {
            // A new list replaces any earlier one, so entries added before this call are dropped.
            this.WriteList = new FdiList<WriteSpecifier>();
        }
        /// <summary>
        /// Add a node to the write path list.
        /// </summary>
        /// <param name="path">The path of the node to be added.</param>
        public void AddParameterToWriteList(string path, bool useDeviceOnlineModel, Fdi.DataTypes.DataValue dataValue)
        {
     
            // The path and the online-model flag together form the node specifier, which is paired
            // with the value in one write entry.
            NodeSpecifier nodeSpecifier = new NodeSpecifier(path, useDeviceOnlineModel);
            WriteSpecifier writeSpecifier = new WriteSpecifier(nodeSpecifier, dataValue);
            this.WriteList.Add(writeSpecifier);
        }


        public void AddParameterToWriteList(string path, bool useDeviceOnlineModel, int value)
        {
            // The int is cast to uint, which in C#'s default unchecked context wraps negatives;
            // for example, -1 becomes 4294967295.
            Fdi.DataTypes.DataValue dataValue = new Fdi.DataTypes.UIntValue((uint)value);
            NodeSpecifier nodeSpecifier = new NodeSpecifier(path, useDeviceOnlineModel);
            WriteSpecifier writeSpecifier = new WriteSpecifier(nodeSpecifier, dataValue);
            this.WriteList.Add(writeSpecifier);
        }

        public void AddParameterToWriteList(string path, bool useDeviceOnlineModel, float value)
        {
            // The float is wrapped as an FDI FloatValue; otherwise it is built the same way as the
            // DataValue overload.
            Fdi.DataTypes.DataValue dataValue = new Fdi.DataTypes.FloatValue(value);
            NodeSpecifier nodeSpecifier = new NodeSpecifier(path, useDeviceOnlineModel);
            WriteSpecifier writeSpecifier = new WriteSpecifier(nodeSpecifier, dataValue);
            this.WriteList.Add(writeSpecifier);
        }

        public void AddParameterToWriteList(string path, bool useDeviceOnlineModel, string value)
        {
            // The string is wrapped unchanged as an FDI StringValue before the entry is added.
            Fdi.DataTypes.DataValue dataValue = new Fdi.DataTypes.StringValue(value);
            NodeSpecifier nodeSpecifier = new NodeSpecifier(path, useDeviceOnlineModel);
            WriteSpecifier writeSpecifier = new WriteSpecifier(nodeSpecifier, dataValue);
            this.WriteList.Add(writeSpecifier);
        }
        #endregion Write List Methods

    }
}

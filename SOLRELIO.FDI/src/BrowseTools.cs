using System;

namespace SOLRELIO.FDI
{
    using Fdi;
    using Fdi.DeviceAccess;

    /// <summary>
    /// Browses one node of the online device model and waits for the result through ICallBackTools,
    /// in the same way ReadTools reads.
    /// </summary>
    internal class BrowseTools : IBrowseTools
    {
        #region "Variables"

        /// <summary>
        /// Children of the last browsed node; it is replaced only when EndBrowse succeeds.
        /// </summary>
        private FdiList<BrowseResult> resultList;

        /// <summary>
        /// private member variable for Node_Specifier type variable
        /// </summary>
        private NodeSpecifier tmpNodeSpec;

        /// <summary>
        /// interface variable to access FDI functionality 
        /// </summary>
        private readonly IDeviceAccess DeviceAccess;

        /// <summary>
        /// Set by BeginBrowse and passed to EndBrowse, so the two calls must be made on the same
        /// instance.
        /// </summary>
        private IAsyncResult result;

        /// <summary>
        /// variable to sample the exception messages occured form mentioned functions
        /// </summary>
        private string exceptionMessage;

        #endregion

        #region "Properties"

        /// <summary>
        /// access the member variable - NodeSpecifier
        /// </summary>
        public NodeSpecifier NodeSpecifier
        {
            get { return tmpNodeSpec; }
            set { tmpNodeSpec = value; }
        }

        StatusCode serviceResult;
        /// <summary>
        /// access value for ServiceResult
        /// </summary>
        public StatusCode ServiceResult { get => serviceResult; set => serviceResult = value; }

        /// <summary>
        /// access the class variable - resultList
        /// </summary>
        public FdiList<BrowseResult> ResultList
        {
            get { return resultList; }
            set { resultList = value; }
        }

        /// <summary>
        /// access the member variable - result
        /// </summary>
        public IAsyncResult ReturnedAsyncResult
        {
            get => result; private set => result = value;
        }

        /// <summary>
        /// access the member variable - exceptionMessage
        /// </summary>
        public string ExceptionMessage
        {
            get => exceptionMessage;
            set => exceptionMessage = value;
        }
        #endregion

        #region "Methods"

        #region Constructor

        public BrowseTools(IDeviceAccess DeviceAccess)
        {            
            this.DeviceAccess = DeviceAccess;
         }

        #endregion  

        /// <summary>
        /// Given a node and a callback method, Browse the node and call callbackmethod (BrowseCallBack) when browse is done.
        /// </summary>
        /// <param name="nodePath">path of the node to browse</param>
        /// <param name="CallBackTools">holds callback delegate and asyncresult objects</param>
        /// <returns>status of browse operation, false if read operation failed, other cases true</returns>
        public bool Browse(string nodePath,ICallBackTools CallBackTools)
        {
            // Clears any earlier completion so the wait below only reacts to this browse.
            CallBackTools.Clear();
            if (false == BeginBrowse(nodePath, CallBackTools.GetCallBackDelegate(),"Begin Browse"))
            {
                return false;
            }
            // After a timeout EndBrowse is skipped and ResultList keeps the results of the
            // previous browse.
            if (false == CallBackTools.WaitForCallback())
            {
               return false;
            }
            if (false == EndBrowse())
            {
                return false;
            }
            return true; 
        }

        /// <summary>
        /// method to start Begin browse operation for the given node path
        /// </summary>
        /// <param name="nodePath">path of the node to browse</param>
        /// <param name="CallBackTools">holds callback delegate and asyncresult objects</param>
        /// <param name="asyncState">status of async operation</param>
        /// <returns>status of BeginBrowse operation, false if read operation failed, other cases true</returns>
        public bool BeginBrowse(String nodePath, AsyncCallback CallBackTools, Object asyncState)
        {
            try
            {
                if (null == nodePath)
                {
                    ExceptionMessage = "Node path should not be null";
                    return false;
                }
                if (nodePath.Length == 0)
                {
                    ExceptionMessage = "Node path should not be empty";
                    return false;
                }
                // The message is cleared only once the path passes the checks above. Failures
                // earlier still leave the older message visible.
                ExceptionMessage = string.Empty;
                // Always browses the online model (true). Offline data cannot be browsed through
                // this method.
                NodeSpecifier = new NodeSpecifier(nodePath, true);
                // Reset before each browse. Nothing in this class sets it afterwards.
                ServiceResult = 0;
                ReturnedAsyncResult = DeviceAccess.DeviceModel.BeginBrowse(NodeSpecifier, CallBackTools, asyncState);
            }
            catch (FdiInvalidNodeException e)
            {
                ExceptionMessage = e.Message;
                return false;
            }
            catch (FdiTimeoutException e)
            {
                ExceptionMessage = e.Message;
                return false;
            }
            catch (FdiUnexpectedErrorException e)
            {
                ExceptionMessage = e.Message;
                return false;
            }
            catch (Exception e)
            {
                ExceptionMessage = e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// method to get the browse function results for the give, methode must be called
        /// BeginBrowse and initialized the asyncresult value
        /// </summary>
        /// <returns>status of EndBrowse operation, false if read operation failed, other cases true</returns>
        public bool EndBrowse()
        {
            try
            {                
                // Must run after the callback has fired for the handle stored by BeginBrowse.
                ResultList = DeviceAccess.DeviceModel.EndBrowse(ReturnedAsyncResult);
            }
            catch (FdiInvalidNodeException e)
            {
                ExceptionMessage = e.Message;
                return false;
            }
            catch (FdiTimeoutException e)
            {
                ExceptionMessage = e.Message;
                return false;
            }
            catch (FdiUnexpectedErrorException e)
            {
                ExceptionMessage = e.Message;
                return false;
            }
            catch (Exception e)
            {
                ExceptionMessage = e.Message;
                return false;
            }
            return true;
        }
        #endregion
    }
}

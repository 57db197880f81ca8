using System;
using Fdi.DeviceAccess;
using Fdi;

namespace SOLRELIO.FDI
{
    /// <summary>
    /// This class implements the functionality to perform read operations
    /// on device attributes
    /// </summary>
    internal class ReadTools : IReadTools
    {
        /// <summary>
        /// DeviceAccess interface 
        /// </summary>
        private IDeviceAccess DeviceAccess;
        /// <summary>
        /// Holds the results of the last successful EndRead; it is replaced, not merged, on each
        /// read.
        /// </summary>
        private FdiList<ReadResult> resultList;
        /// <summary>
        /// Data structure to hold read attributes and device nodes 
        /// </summary>
        private FdiList<ReadSpecifier> readList;
        /// <summary>
        /// Set to empty by the constructor and never changed by the code shown here.
        /// </summary>
        private string m_ResultMessage;
        /// <summary>
        /// Set by BeginRead and consumed by EndRead, so EndRead must follow a successful BeginRead
        /// on the same instance.
        /// </summary>
        private IAsyncResult result;
        /// <summary>
        /// Holds the message of the last failure. Success does not clear it, so check it only after
        /// a method returns false.
        /// </summary>
        private string exceptionMessage;

        /// <summary>
        /// function to access the live parameter list  
        /// </summary>
        public FdiList<ReadResult> ResultList
        {
            get { return resultList; }
            set { resultList = value; }
        }

        /// <summary>
        /// function to access the read list attribute and device node details. 
        /// </summary>
        public FdiList<ReadSpecifier> ReadList
        {
            get { return readList; }
            set { readList = value; }
        }

        public string ResultMessage
        {
            get => m_ResultMessage;
            private set => m_ResultMessage = value;
        }

        /// <summary>
        /// returns callback async object 
        /// </summary>
        public IAsyncResult ReturnedAsyncResult
        {
            get => result; private set => result = value;
        }

        public string ExceptionMessage
        {
            get => exceptionMessage;
            set => exceptionMessage = value;
        }

        /// <summary>
        /// ReadList starts out null; CreateReadList must be called before AddParameterToReadList or
        /// BeginRead.
        /// </summary>
        public ReadTools(IDeviceAccess DeviceAccess)
        {
            ResultMessage = string.Empty;            
            this.DeviceAccess = DeviceAccess;
        }

       
        /// <summary>
        /// method to perform read operation for the read list
        /// </summary>
        /// <param name="maxAge">age of the read operation</param>
        /// <param name="CallBackTools">holds the _ProcessCallback delegate and asyncresult object</param>
        /// <returns>status of read operation, method returns false if read operation failed and other case true</returns>
        public bool Read(uint maxAge,ICallBackTools CallBackTools) 
        {
            // Resets the callback flag and the stored result, so a completion left over from an
            // earlier call cannot satisfy this wait.
            CallBackTools.Clear();
            // The string passed as async state only labels the operation; completion is detected
            // by the callback delegate.
            if (!BeginRead(maxAge,CallBackTools.GetCallBackDelegate(),"Begin Read"))
            {    
                return false;
            }
            // A timeout here leaves the device operation pending; EndRead is not called, so
            // ResultList keeps its previous contents.
            if (!CallBackTools.WaitForCallback())
            {    
                return false;
            }
            if (!EndRead())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// method to perform Begin_Read operation
        /// </summary>
        /// <param name="maxAge">age of the read operation</param>
        /// <param name="CallBackTools">_ProcessCallback delegate value</param>
        /// <param name="asyncState">status of async operation</param>
        /// <returns>status of Begin_Read operation, method returns false if read operation failed and other case true</returns>
        public bool BeginRead(uint maxAge,AsyncCallback CallBackTools, object asyncState)
        {
            try
            {
                // The false argument and maxAge go straight to the device model. The returned
                // handle is kept for EndRead.
                ReturnedAsyncResult = DeviceAccess.DeviceModel.BeginRead(ReadList,false, maxAge, CallBackTools, asyncState);
            }
            catch (FdiMaxAgeInvalidException e)
            {
                ExceptionMessage = e.Message;
                return false;
            }
            catch (FdiNothingToDoException e)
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
            catch (FdiTooManyOperationsException e)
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
        /// method to perform End_Read operation
        /// </summary>
        /// <returns>status of End_Read operation, method returns false if read operation failed and other case true</returns>
        public bool EndRead()
        {
            try
            {
                // On failure ResultList keeps its previous value, so it is only meaningful when
                // this method returns true.
                ResultList = DeviceAccess.DeviceModel.EndRead(ReturnedAsyncResult);
            }
            catch (FdiMaxAgeInvalidException e)
            {
                ExceptionMessage = e.Message;
                return false;
            }
            catch (FdiNothingToDoException e)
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
            catch (FdiTooManyOperationsException e)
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
        /// method to create attribute & node pair for performing read operation
        /// </summary>
        /// <param name="path">device node string</param>
        /// <param name="useDeviceOnlineModel">device data source (online / offline)</param>
        /// <param name="attribute">type of attribute</param>
        public void AddParameterToReadList(
            string path,
            bool useDeviceOnlineModel,
            AttributeType attribute)
        {
            try
            {
                // A null or empty path only sets ExceptionMessage; no entry is added and nothing
                // is returned to the caller, so failures here are silent unless the message is
                // checked.
                if (null == path)
                {
                    ExceptionMessage = "Please enter valid node path";
                    return;
                }
                if (path.Length == 0)
                {
                    ExceptionMessage = "Please enter valid node path";
                    return;
                }
                NodeSpecifier tmpNodeSpec = new NodeSpecifier(path, useDeviceOnlineModel);
                ReadSpecifier readSpec = new ReadSpecifier(tmpNodeSpec, attribute);
                // Calling this when ReadList is null throws. The broad catch below turns that into
                // an ExceptionMessage.
                ReadList.Add(readSpec);
            }
            catch (FdiMaxAgeInvalidException e)
            {
                ExceptionMessage = e.Message;
            }
            catch (FdiNothingToDoException e)
            {
                ExceptionMessage = e.Message;
            }
            catch (FdiTimeoutException e)
            {
                ExceptionMessage = e.Message;
            }
            catch (FdiUnexpectedErrorException e)
            {
                ExceptionMessage = e.Message;
            }
            catch (FdiTooManyOperationsException e)
            {
                ExceptionMessage = e.Message;
            }
            catch (Exception e)
            {
                ExceptionMessage = e.Message;
            }
        }

        /// <summary>
        /// method to create read specifier list data for performing read operation
        /// </summary>
        public void CreateReadList()
        {
            // Replaces any earlier list, dropping parameters that were queued before.
            ReadList = new FdiList<ReadSpecifier>();
        }
    }
}

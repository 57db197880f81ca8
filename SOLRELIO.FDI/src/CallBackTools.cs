using System;
using System.Diagnostics;
using System.Threading;

namespace SOLRELIO.FDI
{
    /// <summary>
    /// This class supports following functionalites
    /// 1. To return callback delegate to the begin function
    /// 2. access for returned asyncresult value from callback function
    /// 3. to wait for callback function  
    /// </summary>
    public class CallBackTools : ICallBackTools
    {
        #region "Variables"

        /// <summary>
        /// Wait limit in milliseconds for WaitForCallback; the default is 5000 ms.
        /// </summary>
        private int callbackTimeout = 5000;

        /// <summary>
        /// member variable to hold End function name 
        /// </summary>
        private EndDelegate EndFunction;

        /// <summary>
        /// member variable to hold End functions return value 
        /// </summary>
        private bool endFunctionReturn;

        /// <summary>
        /// member flag variable to identify whether call back function called or not
        /// </summary>
        private bool callBackReturned;

        /// <summary>
        /// delegate variable used to holds call back procedure
        /// </summary>
        private readonly AsyncCallback OProcessCallback;
        #endregion

        #region "Properties"

        /// <summary>
        /// access value to hold the callback timeout
        /// </summary>
        public int CallbackTimeout
        {
            get { return callbackTimeout; }
            set { callbackTimeout = value; }
        }

        /// <summary>
        /// access value for callBackReturned variable 
        /// </summary>
        public bool CalledBackReturned { get => callBackReturned; set => callBackReturned = value; }

        /// <summary>
        /// private member variable to hold async result value
        /// </summary>
        private IAsyncResult _result;

        /// <summary>
        /// read-only backing store variable and accessor function to fetch asyncresult value
        /// </summary>
        public IAsyncResult Result
        {
            get { return _result; }
        }

        #endregion

        #region constructor

        public CallBackTools()
        {
            OProcessCallback = new AsyncCallback(ProcessCallback);
        }

        #endregion



        /// <summary>
        /// clear the callback and result variables
        /// </summary>
        public void Clear()
        {
            // The end delegate and its last return value are not reset here, so a delegate set
            // through GetCallBackDelegate(EndDelegate) stays active for later operations.
            callBackReturned = false;
            _result = null;
        }

        

        /// <summary>
        /// member function to return to instantiated call back method to Begin_Read function
        /// </summary>
        /// <returns></returns>
        public AsyncCallback GetCallBackDelegate()
        {
            return OProcessCallback;
        }

        /// <summary>
        /// member function to return call back method to Begin_Read function
        /// </summary>
        /// <param name="endFunction">supporting method passed as a parameter to call back function</param>
        /// <returns>status of callback function</returns>
        public AsyncCallback GetCallBackDelegate(EndDelegate endFunction)
        {
            // Stored on the instance, so every later callback runs this function, even after a
            // caller switches back to the overload with no arguments.
            EndFunction = endFunction;
            return OProcessCallback; 
        }

        /// <summary>
        /// member function to wait till the callback function to finish the read operation.
        /// </summary>
        /// <returns>boolean value indicates, read operation is completed with in the timeout period (or) callback method only returned</returns>
        public bool WaitForCallback()
        {
            var timer = new Stopwatch();
            timer.Start();
            // Polls every 1 ms instead of blocking on a wait handle. The flags are plain fields
            // written on the callback thread.
            while (timer.ElapsedMilliseconds < callbackTimeout)
            {
                // callBackReturned is set last in ProcessCallback, after _result, so _result is
                // not null once the flag is true.
                if (callBackReturned && _result.IsCompleted)
                {
                    break;
                }
                Thread.Sleep(1);
            }
            // A timeout is reported only when the callback never ran. A callback that ran with an
            // incomplete result still passes this check.
            if (false == callBackReturned)
            {
                return false;
            }
            else if (null != EndFunction)
            {
                // When an end function is set, its result decides success, so the caller's own End
                // call repeats work that was already done.
                return endFunctionReturn;
            }
            else
            {
                return true; 
            }
        }

        /// <summary>
        /// Method for call back function, which is automatically called when FDI completes _Read_Operation
        /// calls specific function defined by FDI to get results of Read_Operation
        /// </summary>
        /// <param name="newResult">asyncresult value</param>
        private void ProcessCallback(IAsyncResult newResult)
        {
            // Stored before the flag is raised so the waiting thread never sees the flag with a
            // null result.
            _result = newResult; // Save the IAsyncResult.

            if (null != EndFunction)
            {
                endFunctionReturn = EndFunction();
            }
            // Must stay the last step, because WaitForCallback reads both fields as soon as this
            // becomes true.
            callBackReturned = true; // Signal that the callback returned.
        }
    }
}

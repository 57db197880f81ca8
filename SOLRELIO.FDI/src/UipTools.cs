using System;

namespace SOLRELIO.FDI
{
    /// <summary>
    /// Tools for OpenUip/CloseUip
    /// </summary>
    public class UipTools : IUipTools
    {

        /// <summary>
        /// Only stored here; no method in this class reads or writes it.
        /// </summary>
        public OpenModalStatus openModalStatus { get => openModalStatusValue; set => openModalStatusValue = value; }

        /// <summary>
        /// This variable contains the Guid of the dtmUi that is called
        /// </summary>
		private Guid calledGuid;

        /// <summary>
        /// This variable contains the FDI frame object
        /// </summary>
        private Fdi.Frame.IFrame fdiFrame;

        /// <summary>
        /// The Async Result object returned by any asyn call
        /// </summary>
        private IAsyncResult returnedAsyncResult;

        /// <summary>
        /// InvokeId returned by any Sync/Async calls
        /// </summary>
        private Fdi.InvokeId returnedInvokeId;

        /// <summary>
        /// Construct a new UipTools using the specified IFrame to use the UIP.
        /// </summary>
        /// <param name="frame">A reference to the FDI Frame object</param>
        public UipTools(Fdi.Frame.IFrame frame)
        {
            // The frame is set once here; the private setter keeps it fixed for the life of the
            // object.
            this.frame = frame;
        }

        #region Accessor Methods
        /// <summary>
        /// Exception message.
        /// In certain cases when the async Open/CloseUip returns an exception the message is stored in this variable
        /// which can be used for LogApi purposes.
        /// </summary>
        private string exceptionMessage;
        private OpenModalStatus openModalStatusValue;

        /// <summary>
        /// Exception message.
        /// </summary>
        public string ExceptionMessage
        {
            get
            {
                return this.exceptionMessage;
            }
            set
            {
                this.exceptionMessage = value;
            }
        }

        /// <summary>
        /// The async result returned by a asynchronous call, used to pass to the corresponding EndVersion of the 
        /// call.
        /// </summary>
        public IAsyncResult ReturnedAsyncResult
        {
            get
            {
                return this.returnedAsyncResult;
            }
            private set
            {
                this.returnedAsyncResult = value;
            }
        }

        /// <summary>
        /// This property returns the returned invokeId.
        /// </summary>
        public Fdi.InvokeId ReturnedInvokeId
        {
            get
            { 
                return this.returnedInvokeId; 
            }
             set 
            { 
                returnedInvokeId = value;
            }
        }

        /// <summary>
        /// This property returns the called Guid.
        /// </summary>
        public Guid CalledGuid
        {
            get
            {
                return this.calledGuid;
            }
            private set
            {
                this.calledGuid = value;
            }
        }

        /// <summary>
        /// This property returns the FDI frame instance.
        /// </summary>
        public Fdi.Frame.IFrame frame
        {
            get
            {
                return this.fdiFrame;
            }
            private set
            {
                this.fdiFrame = value;
            }
        }
        #endregion


        #region Open Uip
        #region Sync UipOpen
        /// <summary>
        /// Synchronous open uip
        /// </summary>
        /// <param name="guidString">Input parameter as string</param>
        /// <returns>Returns whether the operation was successful</returns>
        /// <param name="CallBackTools">Callback tool to wait for invoked async functions.</param>
        public bool OpenUip(String guidString, ICallBackTools CallBackTools)
        {
            // Guid parsing throws on malformed input before any frame call is made.
            this.calledGuid = new Guid(guidString);
            // The invoke id is set on the callback thread, and this call waits for that callback
            // before returning. ReturnedAsyncResult is never stored.
            CallBackTools.Clear();
            AsyncCallback openDone = CallBackTools.GetCallBackDelegate(null);
            bool opened = false;
            this.frame.FrameUi.BeginOpenDtmUi(this.calledGuid, (ReturnedAsyncResult) =>
            {
                try
                {
                    //wait until Dtm has been opened
                    this.ReturnedInvokeId = this.frame.FrameUi.EndOpenDtmUi(ReturnedAsyncResult);
                    opened = true;
                }
                catch (Fdi.FdiTimeoutException openUIPException)
                {
                    // Added TimeOutExceptionMessage 
                    this.ExceptionMessage = openUIPException.Message;
                }
                catch (Fdi.FdiUnexpectedErrorException openUIPException1)
                {
                    this.ExceptionMessage = openUIPException1.Message;
                }
                catch (Exception openUIPException2)
                {
                    this.ExceptionMessage = openUIPException2.Message;
                }
                openDone(ReturnedAsyncResult);
            }, "Begin Open");
            if (!CallBackTools.WaitForCallback())
                return false;
            // True means the open completed; a failure is stored in ExceptionMessage.
            return opened;
        }
        #endregion

        #region Async UipOpen
        /// <summary>
        /// Asynchronous OpenUip
        /// </summary>
        /// <param name="guidString">Input parameter as string</param>
        /// <param name="CallBackTools">Callback when the operation completes</param>
        /// <param name="asyncState">An object used for logging purposes</param>
        /// <returns>Returns whether the operation was successful</returns>
        public bool BeginOpenUip(String guidString, AsyncCallback CallBackTools, object asyncState)
        {
            // The GUID is parsed outside the try block, so a bad string throws to the caller
            // instead of returning false.
            this.CalledGuid = new Guid(guidString);
            try
            {
                this.ReturnedAsyncResult = this.frame.FrameUi.BeginOpenDtmUi(this.calledGuid, CallBackTools, asyncState);
            }
            catch (Fdi.FdiTimeoutException openUIPException)
            {
                // Added TimeOutExceptionMessage 
                this.ExceptionMessage = openUIPException.Message;
                return false;
            }
            catch (Fdi.FdiUnexpectedErrorException openUIPException1)
            {
                this.ExceptionMessage = openUIPException1.Message;
                return false;
            }
            catch (Exception openUIPException2)
            {
                // Only the general exception handler clears the invoke id; the timeout and
                // unexpected-error handlers leave the previous one in place.
                ReturnedInvokeId = null;
                this.ExceptionMessage = openUIPException2.Message;
                return false;
            }

            return true;
        }
        #endregion

        #region End Async UipOpen
        /// <summary>
        /// End asynchronous open uip
        /// </summary>
        /// <returns>Returns whether the operation was successful</returns>
        public bool EndOpenUip()
        {
            try
            {
                // The returned invoke id is what BeginCloseUip later uses to pick the UI to close.
                this.ReturnedInvokeId = this.frame.FrameUi.EndOpenDtmUi(this.returnedAsyncResult);
            }
            catch (Fdi.FdiTimeoutException openUIPException)
            {
                // Added TimeOutExceptionMessage 
                this.ExceptionMessage = openUIPException.Message;
                return false;
            }
            catch (Fdi.FdiUnexpectedErrorException openUIPException1)
            {
                this.ExceptionMessage = openUIPException1.Message;
                return false;
            }
            catch (Exception openUIPException2)
            {
                this.ReturnedInvokeId = null;
                this.ExceptionMessage = openUIPException2.Message;
                return false;
            }
            return true;
        }
        #endregion

        #endregion


        #region Close UipOpen

        #region Sync UipClose
        /// <summary>
        /// Synchronous close uip
        /// </summary>
        /// <returns>Returns whether the operation was successful</returns>
        /// <param name="CallBackTools">Callback tool to wait for invoked async functions.</param>

        public bool CloseUip(ICallBackTools CallBackTools)
        {
            // Clears any earlier callback state so the wait below is not satisfied by an older
            // signal.
            CallBackTools.Clear();
            // EndCloseUip is passed to the delegate, so the close is completed from the callback
            // and not after the wait.
            if (!this.BeginCloseUip(CallBackTools.GetCallBackDelegate(this.EndCloseUip), "Begin CloseUip"))
            {
                return false;
            }
            if (!CallBackTools.WaitForCallback())
                return false;

            return true;
        }
        #endregion

        #region Async UipClose
        /// <summary>
        /// Asynchronous close uip
        /// </summary>
        /// <param name="CallBackTools">Callback when the operation completes</param>
        /// <param name="asyncState">Any data that can be useful during callback</param>
        /// <returns>Returns whether the operation was successful</returns>
        public bool BeginCloseUip(AsyncCallback CallBackTools, object asyncState)
        {
            try
            {
                // Needs the invoke id from a successful open; after a close it is null.
                this.ReturnedAsyncResult = this.frame.FrameUi.BeginCloseDtmUi(this.ReturnedInvokeId, CallBackTools, asyncState);
            }
            catch (Fdi.FdiTimeoutException closeException)
            {
                // Added TimeOutExceptionMessage 
                this.exceptionMessage = closeException.Message;
                return false;
            }
            catch (Fdi.FdiUnexpectedErrorException closeException1)
            {
                this.exceptionMessage = closeException1.Message;
                return false;
            }
            catch (Exception closeException2)
            {
                this.exceptionMessage = closeException2.Message;
                return false;
            }
            return true;
        }
        #endregion

        #region End Async Close Uip
        /// <summary>
        /// End asynchronous close uip
        /// </summary>
        /// <returns>Returns whether the operation was successful</returns>
        public bool EndCloseUip()
        {
            try
            {
                this.frame.FrameUi.EndCloseDtmUi(this.ReturnedAsyncResult);
            }
            catch (Fdi.FdiTimeoutException CloseException)
            {
                // Added TimeOutExceptionMessage 
                this.exceptionMessage = CloseException.Message;
                return false;
            }
            catch (Fdi.FdiUnexpectedErrorException closeException1)
            {
                this.exceptionMessage = closeException1.Message;
                return false;
            }
            catch (Exception closeException2)
            {
                this.exceptionMessage = closeException2.Message;
                return false;
            }
            // Cleared only after a successful close, so a failed close can be retried with the
            // same id.
            ReturnedInvokeId = null;
            return true;
        }
        #endregion

        #endregion


        #region Open Uip Modal

        #region Sync UipOpenModal
        /// <summary>
        /// Synchronous Open Uip Modal
        /// </summary>
        /// <param name="guidString">Input parameter as string</param>
        /// <returns>Returns whether the operation was successful</returns>
        /// <param name="CallBackTools">Callback tool to wait for invoked async functions.</param>

        public bool OpenUipModal(String guidString, ICallBackTools CallBackTools)
        {
            // Reset before starting so the wait only sees this call's completion.
            CallBackTools.Clear();
            if (!this.BeginOpenUipModal(guidString, CallBackTools.GetCallBackDelegate(), "Begin OpenUipModal"))
            {
                return false;
            }

            if (!CallBackTools.WaitForCallback())
                return false;

            if (!this.EndOpenUipModal())
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Async Uip Open Modal
        /// <summary>
        /// Asynchronous Open Uip Modal
        /// </summary>
        /// <param name="guidString">Input parameter as string</param>
        /// <param name="CallBackTools">Callback when operation of open uip modal is completed</param>
        /// <param name="asyncState">Any data that can be useful during callback</param>
        /// <returns>Returns whether the operation was successful</returns>
        public bool BeginOpenUipModal(String guidString, AsyncCallback CallBackTools, object asyncState)
        {
            // A bad GUID string throws here instead of returning false.
            this.CalledGuid = new Guid(guidString);
            try
            {
                this.ReturnedAsyncResult = this.frame.FrameUi.BeginOpenDtmUiModal(this.CalledGuid, CallBackTools, asyncState);
            }
            catch (Fdi.FdiTimeoutException openUIPException)
            {
                // Added TimeOutExceptionMessage 
                this.exceptionMessage = openUIPException.Message;
                return false;
            }
            catch (Fdi.FdiUnexpectedErrorException openUIPException1)
            {
                this.exceptionMessage = openUIPException1.Message;
                return false;
            }
            catch (Exception openUIPException2)
            {
                this.exceptionMessage = openUIPException2.Message;
                return false;
            }
            return true;
        }
        #endregion

        #region End Async Open Uip Modal
        /// <summary>
        /// End Asynchronous Open Uip Modal
        /// </summary>
        /// <returns>Returns whether the operation was successful</returns>
        public bool EndOpenUipModal()
        {
            try
            {
                // The invoke id is never set here, so a modal open cannot be closed later with
                // CloseUip.
                this.frame.FrameUi.EndOpenDtmUiModal(this.ReturnedAsyncResult);
            }
            catch (Fdi.FdiTimeoutException openUIPException)
            {
                // Added TimeOutExceptionMessage 
                this.exceptionMessage = openUIPException.Message;
                return false;
            }
            catch (Fdi.FdiUnexpectedErrorException openUIPException1)
            {
                this.exceptionMessage = openUIPException1.Message;
                return false;
            }
            catch (Exception openUIPException2)
            {
                this.exceptionMessage = openUIPException2.Message;
                return false;
            }
            return true;
        }
        #endregion

        #endregion
    }
}

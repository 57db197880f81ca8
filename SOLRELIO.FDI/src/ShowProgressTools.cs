namespace SOLRELIO.FDI
{
    using Fdi;
    using Fdi.Frame;
    using Fdi.Frame.Ui;
    using System;

    /// <summary>
    /// Drives the progress UI and message box of the frame.
    /// </summary>
    internal class ShowProgressTools : IShowProgressTools
    {
        /// <summary>
        /// The cancel event
        /// </summary>
        private readonly CancelEventHandler CancelEvent;

        /// <summary>
        /// The terminate running test
        /// </summary>
        private bool TerminateRunningTest;

        /// <summary>
        /// Gets or sets the frame.
        /// </summary>
        private IFrame frame
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the returned progress UI.
        /// </summary>
        public IProgressUi ReturnedProgressUi
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the event canceled.
        /// </summary>
        public bool EventCanceled
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the cancel return value.
        /// </summary>
        public bool CancelReturnValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the exception message.
        /// </summary>
        public string ExceptionMessage
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowProgressTools" /> class.
        /// </summary>
        /// <param name="frame">The frame.</param>
        public ShowProgressTools(IFrame frame)
        {
            this.frame = frame;
            // The delegate is created once here and the same instance is handed out by
            // GetCancelEventDelegate, so a caller can detach it with the reference it got.
            CancelEvent = new CancelEventHandler(cancelEventHandler);
            // specify default values
            EventCanceled = false;
            // Both flags start false so a fresh instance reports no cancel until the frame calls
            // the handler.
            CancelReturnValue = false;
        }

        /// <summary>
        /// Shows the progress bar.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns><c>true</c> if in Ui interaction available; otherwise <c>false</c>.</returns>
        public bool ShowProgressBar(string message)
        {
            // The try block is empty, so nothing assigns ReturnedProgressUi here; the result
            // depends only on whether a caller set that property beforehand.
            try
            {
            }
            catch (FdiTimeoutException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiUnexpectedErrorException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (Exception ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }

            // A null progress UI means there is nothing to update or end, and
            // UpdateShowProgressBar and EndShowProgressBar would throw inside their try blocks and
            // return false.
            if (ReturnedProgressUi == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Updates the show progress bar.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="percentComplete">The percent complete.</param>
        /// <returns><c>true</c> if show is end progress; otherwise <c>false</c>.</returns>
        public bool UpdateShowProgressBar(string message, int percentComplete)
        {
            // percentComplete is passed through unchecked; any range rule belongs to ProgressInfo
            // or the frame.
            ProgressInfo progressInfo = new ProgressInfo(percentComplete);
            progressInfo.Message = message;
            progressInfo.AsyncState = "Update Progress";

            // Every failure, including a null ReturnedProgressUi, is turned into a false return
            // with the text kept in ExceptionMessage, so callers must read ExceptionMessage rather
            // than expect an exception.
            try
            {
                ReturnedProgressUi.UpdateProgress(progressInfo);
            }
            catch (FdiTimeoutException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiUnexpectedErrorException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (Exception ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Ends the ShowProgressBar.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="percentComplete">The percent complete.</param>
        /// <returns><c>true</c> if ended successfully; otherwise <c>false</c>.</returns>
        public bool EndShowProgressBar(string message, int percentComplete)
        {
            ProgressInfo progressInfo = new ProgressInfo(percentComplete);
            progressInfo.Message = message;
            progressInfo.AsyncState = "End Progress";
            // Failures are reported the same way as in UpdateShowProgressBar: false plus
            // ExceptionMessage.
            try
            {
                ReturnedProgressUi.EndProgress(progressInfo);
            }
            catch (FdiTimeoutException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (FdiUnexpectedErrorException ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }
            catch (Exception ex)
            {
                ExceptionMessage = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <returns><c>true</c> if successfully shown; otherwise <c>false</c>.</returns>
        public bool ShowMessageBox()
        {
            // The flag is cleared before showing the box so a termination from an earlier call
            // does not end this one at once.
            TerminateRunningTest = false;
            frame.FrameUi.ShowMessageBox("This is a message Box", "caption");
            // The two one-second sleeps block the calling thread for up to two seconds; the flag
            // is checked after each so a termination is seen within about one second.
            System.Threading.Thread.Sleep(1000);
            if (TerminateRunningTest)
            {
                return false;
            }

            System.Threading.Thread.Sleep(1000);

            if (TerminateRunningTest)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the cancel event delegate.
        /// </summary>
        /// <returns>Delegate of type Fdi.Frame.Ui.CancelEventHandler</returns>
        public CancelEventHandler GetCancelEventDelegate()
        {
            // Handing out the delegate resets the cancel state, so EventCanceled only reflects a
            // cancel that arrives after this call.
            EventCanceled = false;
            return CancelEvent;
        }

        /// <summary>
        /// Cancels the event handler.
        /// </summary>
        private void cancelEventHandler()
        {
            EventCanceled = true;
            TerminateRunningTest = true;
            // Cancelling also closes the progress UI at 100 percent with no message; any failure
            // there only sets ExceptionMessage.
            EndShowProgressBar(null, 100);
        }
    }
}

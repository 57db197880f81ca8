#define DEBUG
using Fdi.Frame;
using Fdi.Frame.Ui;
using SOLRELIO.FDI;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;

namespace Fdi.SampleUip
{
    /// <summary>
    /// This class contains helpers for the calls into the DTM Frame.
    /// It does provide some convenience methods for dealing with the threading
    /// differences between the DTM and the UIP.
    /// </summary>
    public class UipHelper
    {
        private readonly Dispatcher _dispatcher;
        private readonly IFrame _frame;

        /// <summary>
        /// Dpi Frame Ui helper.
        /// </summary>
        /// <param name="dispatcher">Dispatcher object.</param>
        /// <param name="frame">The Frame.</param>
        public UipHelper(Dispatcher dispatcher, IFrame frame)
        {
            // These checks run in this file even in release builds because DEBUG is defined at the
            // top.
            Debug.Assert(dispatcher != null);
            Debug.Assert(frame != null);

            _dispatcher = dispatcher;
            _frame = frame;
        }

        /// <summary>
        /// Allows to start processing to call Frame.FrameUi.BeginOpenDtmUi in different thread
        /// (IAsyncResult BeginOpenDtmUi(Guid functionId, AsyncCallback onComplete, object asyncState);).
        /// To use this convenient functions in case if there are no needs in custom processing.
        /// </summary>
        /// <param name="functionId">Dtm function id.</param>
        /// <param name="openDtmUiCallback">User-defined callback method to be invoked when Frame will return results.</param>
        public void StartOpenDtmUi(Guid functionId, Action<OpenDtmUiResponse> openDtmUiCallback)
        {
            OpenDtmUiResponse openDtmUiResponse = new OpenDtmUiResponse();
            try
            {
                // The completion callback may run on a frame thread, so the result is sent back
                // through the dispatcher before the caller sees it.
                _frame.FrameUi.BeginOpenDtmUi(functionId, ar =>
                {
                    // Compose result state object
                    try
                    {
                        // EndOpenDtmUi exceptions are stored in the response instead of thrown, so
                        // the callback always runs and must check Exception.
                        openDtmUiResponse.InvokeId = _frame.FrameUi.EndOpenDtmUi(ar);
                    }
                    catch (Exception ex)
                    {
                        openDtmUiResponse.Exception = ex;
                    }

                    _dispatcher.BeginInvoke(new Action(() => openDtmUiCallback.Invoke(openDtmUiResponse)));
                }, "BeginOpenDtmUi");
            }
            catch (Exception exp)
            {
                // A synchronous failure of the Begin call is reported through the same dispatcher
                // path, so callers handle one asynchronous outcome in every case.
                openDtmUiResponse.Exception = exp;
                _dispatcher.BeginInvoke(new Action(() => openDtmUiCallback.Invoke(openDtmUiResponse)));
            }
        }

        /// <summary>
        /// Allows to start processing to call Frame.FrameUi.BeginOpenDtmUiModal in different thread
        /// (IAsyncResult BeginOpenDtmUiModal(Guid functionId, AsyncCallback onComplete, object asyncState);).
        /// To use this convenient functions in case if there are no needs in custom processing.
        /// </summary>
        /// <param name="functionId">Dtm function id.</param>
        /// <param name="openDtmUiModalCallback">User-defined callback method to be invoked when Frame will return results.</param>
        public void StartOpenDtmUiModal(Guid functionId, Action<OpenDtmUiModalResponse> openDtmUiModalCallback)
        {
            OpenDtmUiModalResponse opendDtmUiResponse = new OpenDtmUiModalResponse();
            try
            {
                _frame.FrameUi.BeginOpenDtmUiModal(functionId, ar =>
                {
                    // Compose result state object
                    try
                    {
                        // The modal call returns nothing that is stored, so the response carries
                        // only a possible exception.
                        _frame.FrameUi.EndOpenDtmUiModal(ar);
                    }
                    catch (Exception ex)
                    {
                        opendDtmUiResponse.Exception = ex;
                    }
                    _dispatcher.BeginInvoke(new Action(() => openDtmUiModalCallback.Invoke(opendDtmUiResponse)));
                }, "BeginOpenDtmUiModal");
            }
            catch (Exception exp)
            {
                opendDtmUiResponse.Exception = exp;
                _dispatcher.BeginInvoke(new Action(() => openDtmUiModalCallback.Invoke(opendDtmUiResponse)));
            }
        }

        /// <summary>
        /// Allows to start processing to call Frame.FrameUi.BeginCloseDtmUi in different thread
        /// (IAsyncResult BeginCloseDtmUi(InvokeId invokeId, AsyncCallback onComplete, object asyncState);).
        /// To use this convenient functions in case if there are no needs in custom processing.
        /// </summary>
        /// <param name="invokeId">Invoke id of a DTM UI to be closed.</param>
        /// <param name="closeDtmUiCallback">User-defined callback method to be invoked when Frame will return results.</param>
        public void StartCloseDtmUi(InvokeId invokeId, Action<CloseDtmUiResponse> closeDtmUiCallback)
        {
            CloseDtmUiResponse closeDtmUiResponse = new CloseDtmUiResponse();
            try
            {
                _frame.FrameUi.BeginCloseDtmUi(invokeId, ar =>
                {
                    // Compose result state object
                    try
                    {
                        // Only a failure is stored; success is reported as a response with no
                        // exception.
                        _frame.FrameUi.EndCloseDtmUi(ar);
                    }
                    catch (Exception ex)
                    {
                        closeDtmUiResponse.Exception = ex;
                    }
                    _dispatcher.BeginInvoke(new Action(() => closeDtmUiCallback.Invoke(closeDtmUiResponse)));
                }, "BeginCloseDtmUi");
            }
            catch (Exception exp)
            {
                closeDtmUiResponse.Exception = exp;
                _dispatcher.BeginInvoke(new Action(() => closeDtmUiCallback.Invoke(closeDtmUiResponse)));
            }
        }


        /// <summary>
        /// Allows to start processing to Frame.FrameUi.ShowMessageBox in main thread
        /// (MessageBoxResult ShowMessageBox(string message, string caption);).
        /// To use this convenient functions in case if there are no needs in custom processing.
        /// </summary>
        /// <param name="message">The text to display.</param>
        /// <param name="caption">The caption of the message box.</param>
        public MessageBoxResult ShowMessageBox(string message, string caption)
        {
            MessageBoxResult messageBoxResult = MessageBoxResult.None;
            // Invoke is synchronous, so the result is assigned before the return; calling this
            // from a thread that blocks the dispatcher would deadlock.
            _dispatcher.Invoke(new Action(() => { messageBoxResult = _frame.FrameUi.ShowMessageBox(message, caption); }));

            return messageBoxResult;
        }
    }
}

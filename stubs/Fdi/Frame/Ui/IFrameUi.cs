// Stand-in for the FDI host's interfaces and data types, written from the plug-in's callers
// (not the host's own code): the frame's user interface services, the progress UI and its
// cancel handler.
using System;
using System.Windows;
using Fdi;

namespace Fdi.Frame.Ui
{
    /// <summary>
    /// Called when the user cancels an operation shown in a progress UI.
    /// </summary>
    public delegate void CancelEventHandler();

    /// <summary>
    /// User interface services of the frame. The Begin/End pairs follow the asynchronous pattern:
    /// the callback runs when the operation completes; End returns the result or throws the error.
    /// </summary>
    public interface IFrameUi
    {
        /// <summary>Shows a message box with an OK button and waits for the user's answer.</summary>
        /// <param name="message">The text.</param>
        /// <param name="caption">The title.</param>
        MessageBoxResult ShowMessageBox(string message, string caption);

        /// <summary>Shows a message box and waits for the user's answer.</summary>
        /// <param name="message">The text.</param>
        /// <param name="caption">The title.</param>
        /// <param name="buttons">The buttons offered.</param>
        /// <param name="icon">The icon shown.</param>
        MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton buttons, MessageBoxImage icon);

        /// <summary>Starts opening another user interface function of the device.</summary>
        /// <param name="functionId">Id of the function to open.</param>
        /// <param name="callback">Called when the UI is open.</param>
        /// <param name="asyncState">Any object; returned as IAsyncResult.AsyncState.</param>
        IAsyncResult BeginOpenDtmUi(Guid functionId, AsyncCallback callback, object asyncState);

        /// <summary>Ends opening a user interface and returns the id used to close it.</summary>
        /// <param name="asyncResult">The result returned by BeginOpenDtmUi.</param>
        InvokeId EndOpenDtmUi(IAsyncResult asyncResult);

        /// <summary>Starts opening another user interface function modally; completes when it is closed.</summary>
        /// <param name="functionId">Id of the function to open.</param>
        /// <param name="callback">Called when the modal UI has been closed.</param>
        /// <param name="asyncState">Any object; returned as IAsyncResult.AsyncState.</param>
        IAsyncResult BeginOpenDtmUiModal(Guid functionId, AsyncCallback callback, object asyncState);

        /// <summary>Ends a modal open.</summary>
        /// <param name="asyncResult">The result returned by BeginOpenDtmUiModal.</param>
        void EndOpenDtmUiModal(IAsyncResult asyncResult);

        /// <summary>Starts closing a user interface opened with BeginOpenDtmUi.</summary>
        /// <param name="invokeId">The id returned by EndOpenDtmUi.</param>
        /// <param name="callback">Called when the UI is closed.</param>
        /// <param name="asyncState">Any object; returned as IAsyncResult.AsyncState.</param>
        IAsyncResult BeginCloseDtmUi(InvokeId invokeId, AsyncCallback callback, object asyncState);

        /// <summary>Ends closing a user interface.</summary>
        /// <param name="asyncResult">The result returned by BeginCloseDtmUi.</param>
        void EndCloseDtmUi(IAsyncResult asyncResult);
    }

    /// <summary>
    /// A progress display of the frame.
    /// </summary>
    public interface IProgressUi
    {
        /// <summary>Shows new progress.</summary>
        /// <param name="progressInfo">Percentage and message.</param>
        void UpdateProgress(ProgressInfo progressInfo);

        /// <summary>Shows the final progress and closes the display.</summary>
        /// <param name="progressInfo">Percentage and message.</param>
        void EndProgress(ProgressInfo progressInfo);
    }
}

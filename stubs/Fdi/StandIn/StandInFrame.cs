// Stand-in for the FDI host and device (a plain test and demo host, not the real host program):
// the frame handed to the plug-in. A message box is answered from a queue of answers (tests) or
// by the user through AskUser (the start example shows it); other user interfaces are opened
// and closed by id only. Its message box signatures use the WPF enums (PresentationFramework),
// so it loads only where WPF is present (not under Mono).
using System;
using System.Collections.Generic;
using System.Windows;
using Fdi.Frame;
using Fdi.Frame.Ui;

namespace Fdi.StandIn
{
    /// <summary>
    /// An <see cref="IFrame"/> whose <see cref="Ui"/> answers message boxes and UI requests.
    /// </summary>
    public class StandInFrame : IFrame
    {
        /// <summary>Creates the frame.</summary>
        public StandInFrame()
        {
            Ui = new StandInFrameUi();
        }

        /// <summary>The frame UI (message box answers).</summary>
        public StandInFrameUi Ui { get; private set; }

        /// <summary>The frame UI, as the plug-in sees it.</summary>
        public IFrameUi FrameUi
        {
            get { return Ui; }
        }
    }

    /// <summary>
    /// Answers a message box with the next answer queued with <see cref="EnqueueAnswer"/>,
    /// otherwise with the user's answer through <see cref="AskUser"/>. Open and close complete on
    /// the thread pool.
    /// </summary>
    public class StandInFrameUi : IFrameUi
    {
        private readonly object _sync = new object();
        private readonly StandInScheduler _scheduler = new StandInScheduler();
        private readonly Queue<MessageBoxResult> _answers = new Queue<MessageBoxResult>();
        private readonly List<InvokeId> _openUis = new List<InvokeId>();

        /// <summary>
        /// Shows a message box (text, caption, buttons, icon) to the user and returns the answer;
        /// asked when no answer is queued.
        /// </summary>
        public Func<string, string, MessageBoxButton, MessageBoxImage, MessageBoxResult> AskUser { get; set; }

        /// <summary>Queues the answer the next message box returns.</summary>
        /// <param name="answer">The answer.</param>
        public void EnqueueAnswer(MessageBoxResult answer)
        {
            lock (_sync)
            {
                _answers.Enqueue(answer);
            }
        }

        /// <summary>Answers a message box with an OK button.</summary>
        public MessageBoxResult ShowMessageBox(string message, string caption)
        {
            return ShowMessageBox(message, caption, MessageBoxButton.OK, MessageBoxImage.None);
        }

        /// <summary>Returns the next queued answer, otherwise the user's answer.</summary>
        /// <exception cref="InvalidOperationException">No answer is queued and there is no <see cref="AskUser"/>.</exception>
        public MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton buttons, MessageBoxImage icon)
        {
            lock (_sync)
            {
                if (_answers.Count > 0)
                {
                    return _answers.Dequeue();
                }
            }

            if (AskUser == null)
            {
                throw new InvalidOperationException("No answer is queued for the message box '" + caption + "': " + message);
            }

            return AskUser(message, caption, buttons, icon);
        }

        /// <summary>Completes with a new InvokeId.</summary>
        public IAsyncResult BeginOpenDtmUi(Guid functionId, AsyncCallback callback, object asyncState)
        {
            return _scheduler.Start(
                "OpenDtmUi",
                () =>
                {
                    InvokeId invokeId = new InvokeId();
                    lock (_sync)
                    {
                        _openUis.Add(invokeId);
                    }

                    return invokeId;
                },
                callback,
                asyncState);
        }

        /// <summary>Returns the InvokeId of the opened user interface.</summary>
        public InvokeId EndOpenDtmUi(IAsyncResult asyncResult)
        {
            return StandInAsyncResult.End<InvokeId>(asyncResult, "OpenDtmUi");
        }

        /// <summary>Completes at once (as if the modal UI were closed straight away).</summary>
        public IAsyncResult BeginOpenDtmUiModal(Guid functionId, AsyncCallback callback, object asyncState)
        {
            return _scheduler.Start("OpenDtmUiModal", () => null, callback, asyncState);
        }

        /// <summary>Ends a modal open.</summary>
        public void EndOpenDtmUiModal(IAsyncResult asyncResult)
        {
            StandInAsyncResult.End<object>(asyncResult, "OpenDtmUiModal");
        }

        /// <summary>Closes an open user interface; closing an id that is not open fails with FdiUnexpectedErrorException.</summary>
        public IAsyncResult BeginCloseDtmUi(InvokeId invokeId, AsyncCallback callback, object asyncState)
        {
            return _scheduler.Start(
                "CloseDtmUi",
                () =>
                {
                    lock (_sync)
                    {
                        if (invokeId == null || !_openUis.Remove(invokeId))
                        {
                            throw new FdiUnexpectedErrorException("No open user interface with id " + (invokeId == null ? "null" : invokeId.ToString()) + ".");
                        }
                    }

                    return null;
                },
                callback,
                asyncState);
        }

        /// <summary>Ends closing a user interface.</summary>
        public void EndCloseDtmUi(IAsyncResult asyncResult)
        {
            StandInAsyncResult.End<object>(asyncResult, "CloseDtmUi");
        }
    }
}

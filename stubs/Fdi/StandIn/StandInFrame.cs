// Stand-in for the FDI host and device (a plain test and demo host, not the real host program):
// the frame handed to the plug-in. It shows nothing: message boxes are recorded and answered
// from a queue of answers, and requests to open or close other user interfaces are recorded.
// Its message box signatures use the WPF enums (PresentationFramework), so it loads only where
// WPF is present (not under Mono).
using System;
using System.Collections.Generic;
using System.Windows;
using Fdi.Frame;
using Fdi.Frame.Ui;

namespace Fdi.StandIn
{
    /// <summary>
    /// An <see cref="IFrame"/> whose <see cref="Ui"/> records message boxes and UI requests.
    /// </summary>
    public class StandInFrame : IFrame
    {
        /// <summary>Creates the frame.</summary>
        public StandInFrame()
        {
            Ui = new StandInFrameUi();
        }

        /// <summary>The recording frame UI.</summary>
        public StandInFrameUi Ui { get; private set; }

        /// <summary>The frame UI, as the plug-in sees it.</summary>
        public IFrameUi FrameUi
        {
            get { return Ui; }
        }

        /// <summary>The message boxes shown so far (same as Ui.MessageBoxes).</summary>
        public IList<StandInMessageBox> MessageBoxes
        {
            get { return Ui.MessageBoxes; }
        }
    }

    /// <summary>
    /// Records message boxes (text, caption, buttons, icon and the answer returned) and requests
    /// to open and close user interfaces. A message box returns the next answer queued with
    /// <see cref="EnqueueAnswer"/>, otherwise the first button (OK or Yes). Open and close
    /// complete on the thread pool unless <see cref="CompleteSynchronously"/> is set.
    /// </summary>
    public class StandInFrameUi : IFrameUi
    {
        private readonly object _sync = new object();
        private readonly StandInScheduler _scheduler = new StandInScheduler();
        private readonly Queue<MessageBoxResult> _answers = new Queue<MessageBoxResult>();
        private readonly List<StandInMessageBox> _messageBoxes = new List<StandInMessageBox>();
        private readonly List<StandInUiRequest> _uiRequests = new List<StandInUiRequest>();
        private readonly List<InvokeId> _openUis = new List<InvokeId>();

        /// <summary>When true, open and close callbacks run before the Begin call returns.</summary>
        public bool CompleteSynchronously
        {
            get { return _scheduler.CompleteSynchronously; }
            set { _scheduler.CompleteSynchronously = value; }
        }

        /// <summary>Exceptions thrown by the plug-in's callbacks so far (caught by the stand-in).</summary>
        public IList<Exception> CallbackErrors
        {
            get { return _scheduler.CallbackErrors; }
        }

        /// <summary>The message boxes shown so far, in order.</summary>
        public IList<StandInMessageBox> MessageBoxes
        {
            get
            {
                lock (_sync)
                {
                    return _messageBoxes.ToArray();
                }
            }
        }

        /// <summary>The requests to open and close user interfaces so far, in order.</summary>
        public IList<StandInUiRequest> UiRequests
        {
            get
            {
                lock (_sync)
                {
                    return _uiRequests.ToArray();
                }
            }
        }

        /// <summary>Ids of the user interfaces opened (not modally) and not yet closed.</summary>
        public IList<InvokeId> OpenUis
        {
            get
            {
                lock (_sync)
                {
                    return _openUis.ToArray();
                }
            }
        }

        /// <summary>Queues the answer the next message box returns.</summary>
        /// <param name="answer">The answer.</param>
        public void EnqueueAnswer(MessageBoxResult answer)
        {
            lock (_sync)
            {
                _answers.Enqueue(answer);
            }
        }

        /// <summary>Records an OK message box and returns the next queued answer, otherwise OK.</summary>
        public MessageBoxResult ShowMessageBox(string message, string caption)
        {
            return ShowMessageBox(message, caption, MessageBoxButton.OK, MessageBoxImage.None);
        }

        /// <summary>Records a message box and returns the next queued answer, otherwise OK (or Yes for Yes/No buttons).</summary>
        public MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton buttons, MessageBoxImage icon)
        {
            lock (_sync)
            {
                MessageBoxResult answer = _answers.Count > 0
                    ? _answers.Dequeue()
                    : (buttons == MessageBoxButton.YesNo || buttons == MessageBoxButton.YesNoCancel ? MessageBoxResult.Yes : MessageBoxResult.OK);
                _messageBoxes.Add(new StandInMessageBox(message, caption, buttons, icon, answer));
                return answer;
            }
        }

        /// <summary>Records the request and completes with a new InvokeId.</summary>
        public IAsyncResult BeginOpenDtmUi(Guid functionId, AsyncCallback callback, object asyncState)
        {
            return _scheduler.Start(
                "OpenDtmUi",
                () =>
                {
                    InvokeId invokeId = new InvokeId();
                    lock (_sync)
                    {
                        _uiRequests.Add(new StandInUiRequest(StandInUiRequestKind.Open, functionId, invokeId));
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

        /// <summary>Records the request and completes at once (as if the modal UI were closed straight away).</summary>
        public IAsyncResult BeginOpenDtmUiModal(Guid functionId, AsyncCallback callback, object asyncState)
        {
            return _scheduler.Start(
                "OpenDtmUiModal",
                () =>
                {
                    lock (_sync)
                    {
                        _uiRequests.Add(new StandInUiRequest(StandInUiRequestKind.OpenModal, functionId, null));
                    }

                    return null;
                },
                callback,
                asyncState);
        }

        /// <summary>Ends a modal open.</summary>
        public void EndOpenDtmUiModal(IAsyncResult asyncResult)
        {
            StandInAsyncResult.End<object>(asyncResult, "OpenDtmUiModal");
        }

        /// <summary>Records the request; closing an id that is not open fails with FdiUnexpectedErrorException.</summary>
        public IAsyncResult BeginCloseDtmUi(InvokeId invokeId, AsyncCallback callback, object asyncState)
        {
            return _scheduler.Start(
                "CloseDtmUi",
                () =>
                {
                    lock (_sync)
                    {
                        _uiRequests.Add(new StandInUiRequest(StandInUiRequestKind.Close, Guid.Empty, invokeId));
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

    /// <summary>One message box shown through <see cref="StandInFrameUi"/>.</summary>
    public class StandInMessageBox
    {
        /// <summary>Creates the record.</summary>
        public StandInMessageBox(string text, string caption, MessageBoxButton buttons, MessageBoxImage icon, MessageBoxResult answer)
        {
            Text = text;
            Caption = caption;
            Buttons = buttons;
            Icon = icon;
            Answer = answer;
        }

        /// <summary>The message text.</summary>
        public string Text { get; private set; }

        /// <summary>The caption.</summary>
        public string Caption { get; private set; }

        /// <summary>The buttons (OK for the two-argument form).</summary>
        public MessageBoxButton Buttons { get; private set; }

        /// <summary>The icon (None for the two-argument form).</summary>
        public MessageBoxImage Icon { get; private set; }

        /// <summary>The answer returned to the plug-in.</summary>
        public MessageBoxResult Answer { get; private set; }
    }

    /// <summary>Kind of a user interface request.</summary>
    public enum StandInUiRequestKind
    {
        /// <summary>BeginOpenDtmUi.</summary>
        Open,

        /// <summary>BeginOpenDtmUiModal.</summary>
        OpenModal,

        /// <summary>BeginCloseDtmUi.</summary>
        Close,
    }

    /// <summary>One request to open or close a user interface.</summary>
    public class StandInUiRequest
    {
        /// <summary>Creates the record.</summary>
        public StandInUiRequest(StandInUiRequestKind kind, Guid functionId, InvokeId invokeId)
        {
            Kind = kind;
            FunctionId = functionId;
            InvokeId = invokeId;
        }

        /// <summary>Open, open modal or close.</summary>
        public StandInUiRequestKind Kind { get; private set; }

        /// <summary>The function opened (Guid.Empty for a close).</summary>
        public Guid FunctionId { get; private set; }

        /// <summary>The id handed out by an open, or the id closed (null for a modal open).</summary>
        public InvokeId InvokeId { get; private set; }
    }
}

/*
 * Contract for a progress display: show it, update it with a percentage and end it, show a message
 * box, and supply a CancelEventHandler, tracking whether cancel fired and its return value.
 */
using Fdi.Frame.Ui;

namespace SOLRELIO.FDI
{
    public interface IShowProgressTools
    {
        IProgressUi ReturnedProgressUi { get; set; }

        bool EventCanceled { get; set; }

        bool CancelReturnValue { get; set; }

        string ExceptionMessage { get; set; }

        bool ShowProgressBar(string message);

        bool UpdateShowProgressBar(string message, int percentComplete);

        bool EndShowProgressBar(string message, int percentComplete);

        bool ShowMessageBox();

        CancelEventHandler GetCancelEventDelegate();
    }
}

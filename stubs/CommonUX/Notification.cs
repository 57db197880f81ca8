// Plain stand-in for the ABB.CommonUX control library, written from this project's callers (not the vendor's code):
// a notification shown in the notification area.
using System;

namespace ABB.CommonUX.Controls.Notification
{
    /// <summary>Whether a notification only informs or asks the user to act.</summary>
    public enum NotificationType
    {
        /// <summary>Informs; goes away after its time-out.</summary>
        Notification,

        /// <summary>Asks the user to act through its primary button.</summary>
        Confirmation,
    }

    /// <summary>How serious a notification is.</summary>
    public enum NotificationSeverity
    {
        /// <summary>Information.</summary>
        Information,

        /// <summary>Something went well.</summary>
        Success,

        /// <summary>A warning.</summary>
        Warning,

        /// <summary>An error.</summary>
        Alarm,
    }

    /// <summary>
    /// A message shown in the notification area loaded last, for <see cref="TimeOut"/>
    /// milliseconds or until its primary button is pressed.
    /// </summary>
    public class Notification
    {
        /// <summary>How long the notification stays, in milliseconds.</summary>
        public int TimeOut { get; set; }

        /// <summary>The text shown.</summary>
        public string Message { get; set; }

        /// <summary>Whether the notification only informs or asks the user to act.</summary>
        public NotificationType Type { get; set; }

        /// <summary>How serious the notification is.</summary>
        public NotificationSeverity Severity { get; set; }

        /// <summary>Label and action of the button shown with the notification, or null for none.</summary>
        public Tuple<string, Action> PrimaryButton { get; set; }

        /// <summary>Shows the notification in the notification area loaded last (nothing when none is loaded).</summary>
        public void Show()
        {
            NotificationArea area = NotificationArea.Current;
            if (area != null)
            {
                area.Dispatcher.BeginInvoke(new Action(() => area.Add(this)));
            }
        }
    }
}

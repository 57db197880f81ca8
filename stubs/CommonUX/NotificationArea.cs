// Plain stand-in for the ABB.CommonUX control library, written from this project's callers (not the vendor's code):
// the area of a window that shows notifications.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace ABB.CommonUX.Controls.Notification
{
    /// <summary>
    /// Shows notifications one below the other, each with its text and its primary button.
    /// Notification.Show uses the area loaded last.
    /// </summary>
    public class NotificationArea : StackPanel
    {
        /// <summary>Creates the area; it receives notifications while it is loaded.</summary>
        public NotificationArea()
        {
            Loaded += (sender, e) => Current = this;
            Unloaded += (sender, e) =>
            {
                if (Current == this)
                {
                    Current = null;
                }
            };
        }

        /// <summary>The area loaded last, or null.</summary>
        internal static NotificationArea Current { get; private set; }

        /// <summary>Shows a notification until its time-out ends or its primary button is pressed.</summary>
        /// <param name="notification">The notification.</param>
        internal void Add(Notification notification)
        {
            DockPanel row = new DockPanel();
            Border item = new Border { Child = row, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Padding = new Thickness(4), Margin = new Thickness(2) };
            if (notification.PrimaryButton != null)
            {
                Button button = new Button { Content = notification.PrimaryButton.Item1, Margin = new Thickness(4, 0, 0, 0) };
                button.Click += (sender, e) =>
                {
                    Children.Remove(item);
                    notification.PrimaryButton.Item2();
                };
                DockPanel.SetDock(button, Dock.Right);
                row.Children.Add(button);
            }

            row.Children.Add(new TextBlock { Text = notification.Message, TextWrapping = TextWrapping.Wrap });
            Children.Add(item);

            DispatcherTimer timer = new DispatcherTimer(DispatcherPriority.Normal, Dispatcher) { Interval = TimeSpan.FromMilliseconds(notification.TimeOut) };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                Children.Remove(item);
            };
            timer.Start();
        }
    }
}

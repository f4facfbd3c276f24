/*
 * Keeps each open toast in a dictionary keyed by its Key from creation until its Closed event
 * removes it. It also shows a separate form when a connection fails and releases that form once it
 * closes.
 */
using System.Collections.Generic;
using Act.Outlook.API.Forms;

namespace Act.Outlook.API.Services.Notifications
{
    public class NotificationService : INotificationService
    {
        private FailedToConnectMessageForm _unableToShow;
        private readonly Dictionary<string, ToastWindow> _notifications = new Dictionary<string, ToastWindow>();

        public void ShowNotification(string title, string message)
        {
            var notification = new ToastWindow(title, message);
            notification.Closed += WindowClosed;
            // The entry is added before the toast is shown, so it already exists when the Closed
            // handler removes it by Key.
            _notifications.Add(notification.Key, notification); 
            notification.ShowNotifications();
        }

        /// <summary>
        /// The toast docks to the bottom right of the screen and has one look, whatever corner and type are asked for.
        /// </summary>
        public void ShowNotification(string title, string message, Corner corner, ToastType type)
        {
            ShowNotification(title, message);
        }

        private void WindowClosed(object sender, System.EventArgs e)
        {
            var window = sender as ToastWindow;
            if (window == null)
            {
                return;
            }
            _notifications.Remove(window.Key);
        }

        public void ShowUnableToConnectNotification()
        {
            _unableToShow = new FailedToConnectMessageForm();
            _unableToShow.Closed += _unableToShow_Closed;
            _unableToShow.Show();
        }

        private void _unableToShow_Closed(object sender, System.EventArgs e)
        {
            // Detaches this handler, disposes the form and clears the field, so the closed form is
            // no longer referenced here.
            _unableToShow.Closed -= _unableToShow_Closed;
            _unableToShow.Dispose();
            _unableToShow = null;
        }
    }
}

#pragma warning disable SA1402
namespace Act.Outlook.API.Services
{
    /// <summary>
    /// Type of toast notification
    /// </summary>
    public enum ToastType
    {
        /// <summary>
        /// An error notification
        /// </summary>
        Error,

        /// <summary>
        /// A success notification
        /// </summary>
        Success,

        /// <summary>
        /// A warning notification
        /// </summary>
        Warning,

        /// <summary>
        /// A informational notification
        /// </summary>
        Info,

        /// <summary>
        /// A informational notification (the name the add-in uses)
        /// </summary>
        Information = Info
    }

    /// <summary>
    /// Notification service interface
    /// </summary>
    public interface INotificationService
    {
        /// <summary>
        /// Shows a notification window in a corner of the screen
        /// </summary>
        /// <param name="title">The title of the notification to display</param>
        /// <param name="message">The message to display</param>
        /// <param name="corner">The screen corner the  notification should be displayed in</param>
        /// <param name="type">The type of notification</param>
        void ShowNotification(string title, string message, Corner corner, ToastType type);

        /// <summary>
        /// Handler to display notification message if an attempt to connect to the database fails an returns a response status code indicating
        /// the failure
        /// </summary>
        void ShowUnableToConnectNotification();
    }

    /// <summary>
    /// Enumeration used to show the corner of the screen a toast should
    /// be presented in.
    /// </summary>
    public enum Corner
    {
        /// <summary>
        /// Top left corner of the screen
        /// </summary>
        TopLeft,

        /// <summary>
        /// Top right corner of the screen
        /// </summary>
        TopRight,

        /// <summary>
        /// Bottom left of the screen
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Bottom right of the screen
        /// </summary>
        BottomRight
    }
}
#pragma warning restore SA1402

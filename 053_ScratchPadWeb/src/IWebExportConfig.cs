using System;
using System.Windows;

namespace ScratchPadWeb
{
    /// <summary>
    /// Interface to recieve export configuration parameters.
    /// </summary>
    public interface IWebExportConfig
    {
        /// <summary>
        /// Refreshes configuration values.
        /// </summary>
        void RefreshConfigVals();
        /// <summary>
        /// Returns the login URL.
        /// </summary>
        string LoginURL { get; }
        /// <summary>
        /// Returns the status page URL.
        /// </summary>
        string StatusPageURL { get; }
        /// <summary>
        /// Returns the test page URL.
        /// </summary>
        string TestPageURL { get; }
        /// <summary>
        /// Returns the expected export data.
        /// </summary>
        string ExportData { get; set; }
        /// <summary>
        /// Returns the expected data needed to login to the server.
        /// </summary>
        string ExportPostData { get; }
        /// <summary>
        /// Returns the expected data neede to get job status from the server.
        /// </summary>
        string StatusPostData { get; }
        /// <summary>
        /// Gets/sets the type of export (e.g. Activity, History, Note).
        /// </summary>
        WebExportType ExportType { get; set; }
        /// <summary>
        /// Gets/sets the type of activity (e.g. Call, Meeting, Todo)
        /// </summary>
        WebActivityType ActivityType { get; set; }
        /// <summary>
        /// Returns TRUE if the password is empty,
        /// otherwise returns FALSE.
        /// </summary>
        bool IsConfigPasswordEmpty { get; }
        /// <summary>
        /// Returns FALSE when the server cannot be reached and puts the reason in failReason.
        /// ExportDataToWeb shows that reason to the user in a message box and opens no browser
        /// view, so failReason should hold readable text whenever the result is FALSE. It is
        /// checked before any export values are stored, so a failed check leaves ExportType,
        /// ExportData and ActivityType as they were.
        /// </summary>
        bool ValidateServerConnection(out string failReason);
        /// <summary>
        /// Encrypts a string.
        /// </summary>
        string EncryptSecureString(System.Security.SecureString secureString);
    }

    /// <summary>
    /// Interface for sending browser parameters to the
    /// edit window when a link has been clicked.
    /// </summary>
    public interface IWebNavigate
    {
        /// <summary>
        /// Method to call when wanting to navigate to the desired page.
        /// </summary>
        /// <param name="entryPoint"></param>
        /// <param name="postData"></param>
        /// <param name="additionalHeaders"></param>
        void Navigate(Uri entryPoint, byte[] postData, string additionalHeaders);
    }
}

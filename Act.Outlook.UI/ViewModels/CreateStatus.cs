namespace Act.Outlook.UI.ViewModels
{
    /// <summary>
    /// How recording one e-mail went
    /// </summary>
    public enum CreateStatus
    {
        /// <summary>The history was recorded</summary>
        Success,

        /// <summary>The server recorded no history</summary>
        Failed,

        /// <summary>The e-mail had no contact to record it for</summary>
        Error,
    }
}

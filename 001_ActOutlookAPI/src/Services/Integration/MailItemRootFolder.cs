namespace Act.Outlook.API.Services.Integration
{
    /// <summary>
    /// The default folder a mail item lies in
    /// </summary>
    public enum MailItemRootFolder
    {
        /// <summary>
        /// Any other folder
        /// </summary>
        Other,

        /// <summary>
        /// The Inbox
        /// </summary>
        Inbox,

        /// <summary>
        /// Sent Items
        /// </summary>
        Sent,

        /// <summary>
        /// Sent Items (the name the ribbon uses)
        /// </summary>
        SentMail = Sent,
    }
}

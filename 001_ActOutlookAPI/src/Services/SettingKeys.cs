namespace Act.Outlook.API.Services
{
    /// <summary>
    /// Setting keys
    /// </summary>
    public static class SettingKeys
    {
        /// <summary>
        /// Setting key for call link format
        /// </summary>
        public const string CallLinkFormat = nameof(CallLinkFormat);

        /// <summary>
        /// Setting kay for url link
        /// </summary>
        public const string UrlLink = nameof(UrlLink);

        /// <summary>
        /// Setting key to view personal details region
        /// </summary>
        public const string ShowPersonalDetails = nameof(ShowPersonalDetails);

        /// <summary>
        /// Setting key to view Opportunities region
        /// </summary>
        public const string ShowOpportunities = nameof(ShowOpportunities);

        /// <summary>
        /// Setting key to view History region
        /// </summary>
        public const string ShowHistory = nameof(ShowHistory);

        /// <summary>
        /// Setting key to view NOtes region
        /// </summary>
        public const string ShowNotes = nameof(ShowNotes);

        /// <summary>
        /// Setting key to view contact action bar region
        /// </summary>
        public const string ShowActionBar = nameof(ShowActionBar);
    }
}

namespace Act.Outlook.API.Services.Preferences
{
    /// <summary>
    /// This is a helper class used to manage ordering options on the history drawer.
    /// </summary>
    public class LookupOption
    {
        /// <summary>
        /// Id is the value kept for the option. DisplayText is what a list control shows, since
        /// ToString returns it.
        /// </summary>
        public string Id { get; set; }
        public string DisplayText { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="displayText"></param>
        public LookupOption(string id, string displayText)
        {
            Id = id;
            DisplayText = displayText;
        }

        /// <summary>
        /// Display name
        /// </summary>
        /// <returns></returns>
        public override string ToString() => DisplayText;
    }
}

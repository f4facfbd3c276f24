namespace Act.Outlook.Service.Interfaces
{
    /// <summary>One address of an e-mail (sender or recipient) with the name shown for it.</summary>
    public class RecipientInfo
    {
        public RecipientInfo()
        {
        }

        public RecipientInfo(string emailAddress, string displayName)
        {
            EmailAddress = emailAddress;
            DisplayName = displayName;
        }

        public string EmailAddress { get; set; }
        public string DisplayName { get; set; }

        public override string ToString() => string.IsNullOrEmpty(DisplayName) ? EmailAddress : DisplayName + " <" + EmailAddress + ">";
    }
}

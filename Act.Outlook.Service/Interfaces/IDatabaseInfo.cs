namespace Act.Outlook.Service.Interfaces
{
    /// <summary>
    /// A CRM database the Outlook integration records to: where it is and who logs on. The password is kept
    /// encrypted (EmailInfoHistoryHelper) wherever the information is stored or sent.
    /// </summary>
    public interface IDatabaseInfo
    {
        string Host { get; }
        string Database { get; }
        string UserName { get; }
        string Password { get; }
        bool DefaultDatabase { get; }
    }
}

namespace Act.Outlook.Service.Interfaces
{
    /// <summary>Writes how an e-mail is to be recorded as the history XML the history service reads.</summary>
    public interface IHistoryXMLWriterService
    {
        string WriteHistoryXml(IEmailHistoryInfo history, IDatabaseInfo database);
    }
}

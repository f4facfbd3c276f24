namespace Act.Outlook.Service.Interfaces
{
    /// <summary>What a web flavour of the add-in gives: the server's address and the encrypted database information.</summary>
    public interface IWebConnector
    {
        string Url { get; }
        string GetDatabaseInfoString();
    }
}

namespace Act.Outlook.Service.Web
{
    /// <summary>An entry of the web address book: a web database and the .pad file it was set up from.</summary>
    public class WebABDatabaseItem : WebDatabaseInfo
    {
        public WebABDatabaseItem(string host, string database, string userName, string password, bool defaultDatabase, string url,
            string virtualFolderName, string padFile)
            : base(host, database, userName, password, defaultDatabase, url, virtualFolderName)
        {
            PadFile = padFile;
        }

        public string PadFile { get; }
    }
}

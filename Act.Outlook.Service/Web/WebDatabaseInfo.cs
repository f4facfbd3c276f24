using Act.Outlook.Service.Interfaces;

namespace Act.Outlook.Service.Web
{
    /// <summary>A CRM database reached through the web: the server's address (Url), the web application's folder, and the log-on.</summary>
    public class WebDatabaseInfo : IDatabaseInfo
    {
        public WebDatabaseInfo(string host, string database, string userName, string password, bool defaultDatabase, string url, string virtualFolderName)
        {
            Host = host;
            Database = database;
            UserName = userName;
            Password = password;
            DefaultDatabase = defaultDatabase;
            Url = url;
            VirtualFolderName = virtualFolderName;
        }

        public string Host { get; }
        public string Database { get; }
        public string UserName { get; }
        /// <summary>The password, encrypted (EmailInfoHistoryHelper).</summary>
        public string Password { get; set; }
        public bool DefaultDatabase { get; set; }
        public string Url { get; }
        public string VirtualFolderName { get; }

        /// <summary>Equal when both name the same database for the same user on the same server.</summary>
        public override bool Equals(object other)
        {
            var web = other as WebDatabaseInfo;
            return web != null && string.Equals(web.Url, Url, System.StringComparison.OrdinalIgnoreCase)
                && string.Equals(web.Host, Host, System.StringComparison.OrdinalIgnoreCase)
                && string.Equals(web.Database, Database, System.StringComparison.OrdinalIgnoreCase)
                && string.Equals(web.UserName, UserName, System.StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode() => (Url + "|" + Database + "|" + UserName).ToLowerInvariant().GetHashCode();

        public override string ToString() => Database + " (" + UserName + ", " + Url + ")";
    }
}

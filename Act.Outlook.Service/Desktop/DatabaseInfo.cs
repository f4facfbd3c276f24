using Act.Outlook.Service.Interfaces;

namespace Act.Outlook.Service.Desktop
{
    /// <summary>A CRM database reached directly (host and database name) with a user's log-on; equal when all of that is.</summary>
    public class DatabaseInfo : IDatabaseInfo
    {
        public DatabaseInfo(string host, string database, string userName, string password, bool defaultDatabase)
        {
            Host = host;
            Database = database;
            UserName = userName;
            Password = password;
            DefaultDatabase = defaultDatabase;
        }

        public string Host { get; }
        public string Database { get; }
        public string UserName { get; }
        public string Password { get; }
        public bool DefaultDatabase { get; }

        public override bool Equals(object obj)
        {
            var other = obj as IDatabaseInfo;
            return other != null && other.Host == Host && other.Database == Database && other.UserName == UserName
                && other.Password == Password && other.DefaultDatabase == DefaultDatabase;
        }

        public override int GetHashCode() => (Host + "|" + Database + "|" + UserName).GetHashCode();
    }
}

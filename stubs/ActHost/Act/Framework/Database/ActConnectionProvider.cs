// Stand-in for the CRM SDK's provider of a connection to the database's SQL Server: a SqlClient connection to the host and database (no SQL Server runs here, so opening it fails).
using System.Data.SqlClient;

namespace Act.Framework.Database
{
    public class ActConnectionProvider
    {
        public System.Data.IDbConnection GetConnection(string host, string database)
        {
            return new SqlConnection(new SqlConnectionStringBuilder { DataSource = host, InitialCatalog = database, IntegratedSecurity = true, ConnectTimeout = 5 }.ConnectionString);
        }
    }
}

using Act.Outlook.Service.Interfaces;
using Act.Shared.Sync;

namespace Act.Outlook.Win.Integration
{
    /// <summary>The sync services' view of one CRM database: the database (its password still encrypted) the services work on.</summary>
    public class ApplicationService : IApplicationService
    {
        public ApplicationService(IDatabaseInfo databaseInfo)
        {
            DatabaseInfo = databaseInfo;
        }

        public IDatabaseInfo DatabaseInfo { get; }
    }
}

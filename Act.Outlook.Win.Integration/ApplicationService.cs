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

        /// <summary>The service shows no log-on window.</summary>
        public IValidationService ValidationService => null;

        /// <summary>Nothing stays logged on between calls: each works on the database information.</summary>
        public void Logoff()
        {
        }
    }
}

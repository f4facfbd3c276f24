using Act.Shared.Sync;

namespace Act.Outlook.Win.Integration
{
    /// <summary>The sync service for contacts of the database an application service works on.</summary>
    public class ContactService : IContactService
    {
        public ContactService(IApplicationService applicationService)
        {
            ApplicationService = applicationService;
        }

        public IApplicationService ApplicationService { get; }
    }
}

using Act.Shared.Sync;

namespace Act.Outlook.Win.Integration
{
    /// <summary>The sync service for activities of the database an application service works on.</summary>
    public class ActivityService : IActivityService
    {
        public ActivityService(IApplicationService applicationService)
        {
            ApplicationService = applicationService;
        }

        public IApplicationService ApplicationService { get; }
    }
}

using Act.Shared.Sync;

namespace Act.Outlook.Win.Integration
{
    /// <summary>The sync service for activity attachments of the database an application service works on.</summary>
    public class ActivityAttachmentService : IActivityAttachmentService
    {
        public ActivityAttachmentService(IApplicationService applicationService)
        {
            ApplicationService = applicationService;
        }

        public IApplicationService ApplicationService { get; }
    }
}

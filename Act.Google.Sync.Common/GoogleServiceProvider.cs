using Act.Outlook.Sync.Common;
using Act.Shared.Sync;

namespace Act.Google.Sync.Common
{
    /// <summary>The Google sync's services: the CRM application service, the sync history, the texts and the scheduler.</summary>
    public sealed class GoogleServiceProvider : BaseServiceProvider
    {
        private GoogleServiceProvider(ServiceProviderType serviceType)
            : base(serviceType)
        {
        }

        public static GoogleServiceProvider Instance { get; private set; }

        /// <summary>The provider for that kind of CRM service, made on first use.</summary>
        public static GoogleServiceProvider Initialize(ServiceProviderType serviceType)
        {
            if (Instance == null || Instance.ServiceType != serviceType)
                Instance = new GoogleServiceProvider(serviceType);
            return Instance;
        }

        public static T GetService<T>() where T : class => GetBaseService<T>(Instance);
    }
}

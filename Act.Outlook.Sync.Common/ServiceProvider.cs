using Act.Shared.Sync;

namespace Act.Outlook.Sync.Common
{
    /// <summary>The Outlook sync's services: the CRM application service, the sync history, the texts, the scheduler and Outlook.</summary>
    public sealed class ServiceProvider : BaseServiceProvider
    {
        private ServiceProvider(ServiceProviderType serviceType)
            : base(serviceType)
        {
        }

        public static ServiceProvider Instance { get; private set; }

        /// <summary>The provider for that kind of CRM service, made on first use.</summary>
        public static ServiceProvider Initialize(ServiceProviderType serviceType)
        {
            if (Instance == null || Instance.ServiceType != serviceType)
                Instance = new ServiceProvider(serviceType);
            return Instance;
        }

        public static T GetService<T>() where T : class => GetBaseService<T>(Instance);
    }
}

using System;
using System.Collections.Generic;
using Act.Shared.Sync;

namespace Act.Outlook.Sync.Common
{
    /// <summary>
    /// The services one kind of sync (Outlook or Google) works with, by type, for the kind of CRM service asked for (the
    /// CRM, as 045's sync buttons ask, or its web service): both are reached through the web API.
    /// </summary>
    public abstract class BaseServiceProvider
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        protected BaseServiceProvider(ServiceProviderType serviceType)
        {
            ServiceType = serviceType;
            Register<IApplicationService>(new WebApplicationService());
            Register<ISyncHistorySession>(new SyncHistorySession());
            Register<IResourceManager>(new SyncResources());
        }

        public ServiceProviderType ServiceType { get; }

        /// <summary>The provider's service of that type, or null (also for no provider).</summary>
        public static T GetBaseService<T>(BaseServiceProvider provider) where T : class => provider?.Get<T>();

        public T Get<T>() where T : class
        {
            object service;
            lock (services) return services.TryGetValue(typeof(T), out service) ? (T)service : null;
        }

        public T Register<T>(T service) where T : class
        {
            lock (services) services[typeof(T)] = service;
            return service;
        }
    }
}

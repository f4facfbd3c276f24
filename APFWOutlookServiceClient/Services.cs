namespace APFWOutlookServiceClient
{
    using System;
    using System.Collections.Generic;
    using Act.Outlook.Service.Interfaces;
    using Act.Outlook.Service.Web;

    /// <summary>
    /// The client's services (the web address book and configuration its dialogs use); a program may register its
    /// own in their place with AddService.
    /// </summary>
    public class Services : IServiceProvider
    {
        private static Services serviceProvider;
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        private Services()
        {
            AddService(typeof(IOutlookAddressBookService), new WebOutlookAddressBookService(this));
            AddService(typeof(IConfigurationService), new WebConfigurationService(this));
        }

        public static Services GetServiceProvider()
        {
            if (serviceProvider == null)
            {
                serviceProvider = new Services();
            }
            return serviceProvider;
        }

        /// <summary>The service registered for the type, or null.</summary>
        public object GetService(Type serviceType)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }
            object service;
            return services.TryGetValue(serviceType, out service) ? service : null;
        }

        /// <summary>Registers the service for the type, in place of the one registered before.</summary>
        public void AddService(Type serviceType, object service)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }
            if (service == null)
            {
                throw new ArgumentNullException("service");
            }
            services[serviceType] = service;
        }

        internal static IConfigurationService Configuration => (IConfigurationService)GetServiceProvider().GetService(typeof(IConfigurationService));
    }
}

using System;
using System.Collections.Generic;
using Act.Outlook.Addin.Shared;
using Act.Outlook.Service.Desktop;
using Act.Outlook.Service.Interfaces;
using Act.Outlook.Service.Shared;

namespace DalviDor
{
    /// <summary>The desktop add-in's services, one set for the process; a service not registered is null.</summary>
    public class Services : IServiceProvider
    {
        private static Services serviceProvider;
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        private Services()
        {
            services[typeof(ILoggingService)] = new LoggingService();
            services[typeof(IConfigurationService)] = new DesktopConfigurationService();
            services[typeof(IACTAddinResources)] = new DesktopAddinResources();
            services[typeof(IACTAddinActionHandler)] = new DesktopAddinActionHandler(this);
        }

        public static Services GetServiceProvider() => serviceProvider ?? (serviceProvider = new Services());

        public object GetService(Type serviceType)
        {
            object service;
            return services.TryGetValue(serviceType, out service) ? service : null;
        }
    }
}

namespace DalviDorAPFW
{
    using System;
    using Act.Outlook.Service.Web;
    using Act.Outlook.Service.Interfaces;
    using Act.Outlook.Service.Shared;
    using Act.Outlook.Addin.Shared;
    using System.Collections.Generic;

    /// <summary>
    /// This singleton class holds all the services by implementing 
    /// the IServiceProvider interface. 
    /// </summary>
    public class Services : IServiceProvider
    {
        protected Dictionary<Type, object> services;
        private static Services serviceProvider = null;

        /// <summary>
        /// Private so that GetServiceProvider is the only way to obtain an instance.
        /// </summary>
        private Services()
        {
            this.InitializeService();
        }

        #region Private

        /// <summary>
        /// Initialize and register all the services.
        /// </summary>
        private void InitializeService()
        {
            if (services == null)
            {
                services = new Dictionary<Type, object>();
            }

            this.AddService(typeof (ILoggingService), new LoggingService());
            // Services given this provider are built while registration is still under way, so
            // only the services added above them are in the dictionary at that moment; the order
            // matters.
            this.AddService(typeof (IOutlookAddressBookService), new WebOutlookAddressBookService(this));
            // Registered under the concrete class, so callers must ask for WebDatabaseInfoService
            // itself, not an interface.
            this.AddService(typeof (WebDatabaseInfoService), new WebDatabaseInfoService(this));
            this.AddService(typeof (IConfigurationService), new WebConfigurationService(this));
            this.AddService(typeof (IHistoryXMLWriterService), new HistoryXMLReaderWriterService(this));
            this.AddService(typeof(IACTAddinResources), new APFWAddinResources());
            this.AddService(typeof(ILogExceptionHandler), new APFWLogExceptionHandler());
            this.AddService(typeof (IACTAddinActionHandler), new APFWAddinActionHandler());
      
        }

        #endregion

        #region IServiceProvider Members
        /// <summary>
        /// Queries for the service that was requested.
        /// </summary>
        /// <returns>
        /// The service that serviceType specify.
        /// </returns>
        /// <param name="serviceType">
        /// The type of service to query for.
        /// </param>
        public object GetService(Type serviceType)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }

            // An unregistered type throws KeyNotFoundException here instead of returning null.
            return this.services[serviceType];
        }

        #endregion

        #region Helper

        /// <summary>
        /// Implements a way to add a service to the existing service.
        /// </summary>
        /// <param name="serviceType">The service type that is being added.</param>
        /// <param name="service">The service object being added.</param>
        private void AddService(Type serviceType, object service)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }

            if (service == null)
            {
                throw new ArgumentNullException("service");
            }

            // Registering a type again replaces the earlier instance.
            this.services[serviceType] = service;
        }


        public static Services GetServiceProvider()
        {
            // Built on first request; every later call returns that same instance.
            if (serviceProvider == null)
            {
                serviceProvider = new Services();
            }
            return serviceProvider;
        }
        #endregion
    }
}

/*
 * Holds one shared instance per interface type for the whole process, created lazily the first
 * time Current is read. Building the container registers the core services and makes sure a
 * DalviDor folder exists under the roaming application data folder. Other code, such as
 * AddinAPIHelper, registers more services afterwards, and Get returns null for any type that was
 * never registered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Act.Outlook.API.Services;
using Act.Outlook.API.Services.CommandDispatching;
using Act.Outlook.API.Services.Integration;
using Act.Outlook.API.Services.Logging;
using Act.Outlook.API.Services.Templates;
using Act.WebAPI;

namespace Act.Outlook.API
{
    public class ServiceContainer
    {
        /// <summary>
        /// Keyed by the type argument T used when registering, not by the instance's runtime type.
        /// </summary>
        private readonly Dictionary<Type, object> _service = new Dictionary<Type, object>();
        private static ServiceContainer _instance;
        public static ILogSupport Logger => Current.Get<ILogSupport>();
        public static INotificationService Notifications => Current.Get<INotificationService>();


        private ServiceContainer()
        {
            RegisterInstance<ILogSupport>(new LogSupport());
            RegisterInstance<IThemeService>(new ThemeService());
            RegisterInstance<ICoreCommandService>(new CoreCommandService());
            RegisterInstance<ISettingsService>(new SettingsService());
            RegisterInstance<IIgnoredEmailService>(new IgnoredEmailService());
            RegisterInstance<IOutLookEventService>(new OutLookEventService());
            RegisterInstance<IDispatcherService>(new DispatcherService());
            RegisterInstance<ITemplateService>(new TemplateService());


            var appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DalviDor");
            if (!Directory.Exists(appDataPath))
            {
                Directory.CreateDirectory(appDataPath);
            }


        }


        /// <summary>
        /// The constructor runs on first access, so its registrations and folder creation happen
        /// then.
        /// </summary>
        public static ServiceContainer Current => _instance ?? (_instance = new ServiceContainer());

        public T RegisterInstance<T>(object instance) where T : class
        {
            // Dictionary.Add throws ArgumentException for a type that is already registered, so
            // each T can be registered only once.
            _service.Add(typeof(T), instance);
            // The instance is stored even if it does not implement T; in that case the return
            // value and later Get calls give null.
            return instance as T;
        }

        public bool ServiceExists<T>()
        {
            return _service.ContainsKey(typeof(T));
        }

        public T Get<T>() where T : class
        {
            if (ServiceExists<T>())
            {
                return _service[typeof(T)] as T;
            }

            return null;
        }


        public static void Startup()
        {

        }


    }
}

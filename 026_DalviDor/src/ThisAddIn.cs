using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Threading;
using Act.Outlook.API;
using Act.Outlook.API.Services;
using Act.Outlook.API.Services.Integration;
using Act.Outlook.API.Services.Notifications;
using Act.Outlook.API.Services.TaskPanes;
using DalviDor.Services;
using Microsoft.Office.Tools.Outlook;

namespace DalviDor
{
    /// <summary>
    /// The VSTO add-in Outlook starts: it registers the add-in's services, wraps Outlook, reads the configured databases
    /// and logs on to the primary one; the ribbons (ActRibbon, ActMailComposeRibbon) are made by VSTO.
    /// </summary>
    public sealed class ThisAddIn : OutlookAddInBase
    {
        private AddinAPIHelper _api;

        public ThisAddIn(Factory factory, IServiceProvider serviceProvider)
            : base(factory, serviceProvider, "AddIn", "ThisAddIn")
        {
            Globals.Factory = factory;
        }

        internal Microsoft.Office.Interop.Outlook.Application Application { get; private set; }

        internal Microsoft.Office.Tools.CustomTaskPaneCollection CustomTaskPanes { get; private set; }

        protected override void Initialize()
        {
            base.Initialize();
            Application = GetHostItem<Microsoft.Office.Interop.Outlook.Application>(typeof(Microsoft.Office.Interop.Outlook.Application), "Application");
            CustomTaskPanes = Globals.Factory.CreateCustomTaskPaneCollection(null, null, "CustomTaskPanes", "CustomTaskPanes", this);
            Globals.ThisAddIn = this;
        }

        protected override void FinishInitialization()
        {
            Startup += ThisAddIn_Startup;
            Shutdown += ThisAddIn_Shutdown;
            OnStartup();
        }

        private async void ThisAddIn_Startup(object sender, EventArgs e)
        {
            var services = ServiceContainer.Current;
            try
            {
                // Outlook gives an add-in's start-up no synchronization context; the UI scheduler needs one.
                if (SynchronizationContext.Current == null)
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());

                try
                {
                    RegisterNotifications();
                }
                catch (TypeLoadException ex)
                {
                    // The notifications are WPF windows: where WPF cannot be loaded the add-in goes on without them.
                    ServiceContainer.Logger.LogError(ex);
                }

                services.RegisterInstance<IAppointmentWatcher>(new AppointmentWatcher(Path.Combine(PathProvider.RootFolder(), "AppointmentWatcher.xml")));
                services.RegisterInstance<IOutlookApplication>(new OutlookApplication(Application));
                services.RegisterInstance<ITaskPaneService>(new TaskPaneService(CustomTaskPanes, Properties.Resources.Caption_Title_ActForOutlook));

                _api = new AddinAPIHelper();
                if (_api.PrimaryContainer == null || !_api.IsConfigurationSetup())
                {
                    ServiceContainer.Logger.LogDebug("ThisAddIn_Startup * no database configured");
                    return;
                }

                await _api.PrepareApi(TaskScheduler.FromCurrentSynchronizationContext(), Dispatcher.CurrentDispatcher);
                ServiceContainer.Logger.LogDebug($"ThisAddIn_Startup * {_api.PrimaryContainer.Name} connected: {_api.PrimaryContainer.Connected}");
            }
            catch (Exception ex)
            {
                ServiceContainer.Logger.LogError(ex);
            }
        }

        private static void RegisterNotifications()
        {
            ServiceContainer.Current.RegisterInstance<INotificationService>(new NotificationService());
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            _api?.Shutdown();
        }

        protected override void OnShutdown()
        {
            CustomTaskPanes.Dispose();
            base.OnShutdown();
        }
    }
}

/*
 * Starts the WPF side of the web scratch pad. It registers persistence, the ACT connection and the
 * view model with a Unity container, and adds the configuration and address-book services to the
 * shared service provider. It then resolves and shows the main window, and it also serves as the
 * configuration hook that opens the web database dialog. Startup and dispatcher failures are
 * traced and shown in a message box rather than rethrown.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using APFWOutlookServiceClient;

using Act.Shared.Windows.Forms;
using Act.Outlook.Service.Interfaces;
using ScratchPad;
using ScratchPad.Common.Persistence;
using System.Diagnostics;
using Unity;
using ScratchPad.Common.ViewModel;
using System.Resources;
using ScratchPadWeb.Persistence;

namespace ScratchPadWeb
{
    public class ScratchPadWebApplication : Application, IConfigureScratchPad
    {
        protected IUnityContainer container;

        public ScratchPadWebApplication()
        {
            // The handler is attached in the constructor, before OnStartup runs, so UI-thread
            // exceptions raised from then on are reported.
            Dispatcher.UnhandledException += new DispatcherUnhandledExceptionEventHandler(Dispatcher_UnhandledException);

            container = new UnityContainer();
        }
        public WebScratchPadWindow mainWindow { get; private set; }


        protected override void OnStartup(StartupEventArgs e)
        {
            AsyncDialog awDialog = new AsyncDialog(AsyncDialogType.CircularBar);
            awDialog.ShowFormWait(10);

            try
            {
                base.OnStartup(e);

                var persistence = new WebScratchPadPersistenceService();
                container.RegisterInstance<IPersistenceService>(persistence);


                Services services = Services.GetServiceProvider();

                // One instance is registered under both address-book interfaces, so an entry saved
                // through the web interface is what IOutlookAddressBookService readers see.
                var abService = new ScratchPadWebOutlookAddressBookService();
                services.AddService(typeof(IConfigurationService), new ScratchPadWebConfiguationService());
                services.AddService(typeof(IOutlookAddressBookService), abService);
                services.AddService(typeof(Act.Outlook.Service.Web.IWebOutlookAddressBookService), abService);

                // This must follow the service registrations: WebActConnect builds a
                // WebExportConfig whose constructor reads the address-book service from the
                // provider and casts it to the concrete type added above.
                var conn = new ViewModel.WebActConnect();
                container.RegisterInstance<IACTConnect>(conn);
                container.RegisterType<ScratchPadViewModel, ScratchPadWeb.ViewModel.WebScratchPadViewModel>();
                // Registering the application itself lets resolved objects call Configure.
                container.RegisterInstance<IConfigureScratchPad>(this);

                try
                {
                    mainWindow = container.Resolve<WebScratchPadWindow>();
                    mainWindow.Container = container;
                }
                catch (Exception ecx)
                {
                    Trace.WriteLine(ecx);
                    MessageBox.Show(ecx.Message);
                }

                ProcessArgs(e.Args, true);
                mainWindow.Show();

                awDialog.CloseFormWait();
            }
            catch (Exception comexp)
            {
                // The wait dialog is closed on both paths, so a startup failure does not leave it
                // open.
                awDialog.CloseFormWait();
                Trace.WriteLine(comexp);
                MessageBox.Show(comexp.Message);
            }
            

        }

        public void ProcessArgs(string[] args, bool firstInstance)
        {
        }

        #region IConfigureScratchPad Members

        public bool Configure()
        {
            try
            {
                ABAddDatabase addABForm = new ABAddDatabase(DBAddOptions.Web);
                addABForm.Text = ScratchPadWeb.Strings.ConfigDialogText;

                // Returns true once the modal dialog closes, whatever the user chose there; it
                // returns false only when showing the dialog throws.
                addABForm.ShowDialog();
                return true;

            }
            catch (Exception ecx)
            {
                Trace.WriteLine(ecx);
                MessageBox.Show(ecx.Message);
            }
            return false;
        }

        #endregion
        private void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                Trace.WriteLine(e.Exception);
                // Handled is left false, so WPF still treats the exception as unhandled after it
                // has been reported.
                MessageBox.Show(e.Exception.Message);
            }
            catch (Exception ecx)
            {
                Trace.WriteLine(ecx);
            }

        }
    }
}

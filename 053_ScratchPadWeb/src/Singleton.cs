/*
 * Program entry point: a single-instance Visual Basic application host that sets the thread
 * culture from the installation config section, then runs the WPF application inside its
 * OnStartup. A second launch does not start another WPF application. Instead its command line is
 * passed to the running instance, which activates its main window and forwards the arguments.
 * Unhandled exceptions from any thread in the domain are traced and shown.
 */
using System;
using System.Diagnostics;
using Microsoft.VisualBasic.ApplicationServices;

using System.Collections;
using System.Linq;
using System.Windows;
using System.Threading;
using System.Globalization;
using System.Configuration;


namespace ScratchPadWeb
{
    public sealed class Singleton : WindowsFormsApplicationBase
    {
        [STAThread]
        public static void Main(string[] args)
        {
            try
            {
                AppDomain.CurrentDomain.UnhandledException += new System.UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                new Singleton().Run(args);
            }
            catch (Exception ecx)
            {
                Trace.WriteLine(ecx);
                MessageBox.Show(ecx.Message);
            }
        }

        static void CurrentDomain_UnhandledException(object sender, System.UnhandledExceptionEventArgs e)
        {
            try
            {
                Trace.WriteLine(e.ExceptionObject);
                MessageBox.Show(e.ExceptionObject.ToString());
            }
            catch (Exception ecx)
            {
                Trace.WriteLine(ecx);
            }

        }


        public Singleton()
        {
            // With this set, Run in a later process hands off to OnStartupNextInstance of the
            // first process.
            IsSingleInstance = true;
        }

        public ScratchPadWebApplication App { get; private set; }

        protected override bool OnStartup(Microsoft.VisualBasic.ApplicationServices.StartupEventArgs eventArgs)
        {
            SetThreadCultureToInstalledLanguage();

            App = new ScratchPadWebApplication();
            App.Run();
            // App.Run blocks until the WPF application exits; returning false then stops the base
            // class from going on to its own OnRun.
            return false;
        }
        private void SetThreadCultureToInstalledLanguage()
        {
            String installedLanguage = "en-us";
            try
            {
                Hashtable installationHash = (Hashtable)ConfigurationManager.GetSection("Installation");
                if (installationHash != null)
                {
                    // A missing key gives null, which Convert.ToString turns into an empty string,
                    // so the invariant culture is used; a missing section keeps en-us.
                    installedLanguage = Convert.ToString(installationHash["installedLanguage"]);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    EventLog eventLogging = new EventLog();
                    eventLogging.Source = Info.ProductName;
                    eventLogging.WriteEntry(String.Format("Error Getting Installation Langauge from config file.  Error = {0}", ex), EventLogEntryType.Error);
                }
                catch
                {
                    //Suppress error Logging
                }
            }
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(installedLanguage);
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture;
        }

        protected override void OnStartupNextInstance(StartupNextInstanceEventArgs eventArgs)
        {
            base.OnStartupNextInstance(eventArgs);
            App.MainWindow.Activate();


            App.ProcessArgs(eventArgs.CommandLine.ToArray(), false);
        }
    }
}

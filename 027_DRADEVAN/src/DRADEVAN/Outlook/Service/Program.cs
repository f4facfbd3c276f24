/*
 * Entry point that allows one running copy, based on a named mutex. The first copy sets the UI
 * culture from configuration, logs a start event and runs MainForm under a title that includes the
 * user name. A later launch with arguments finds that window by the same title. It stores the
 * arguments in DevCache under a key ending in a random number, then sends that number to the
 * window in a message. The first instance can then read the arguments back.
 */
using System;
using System.Windows.Forms;

using System.Globalization;
using System.Configuration;


using System.Threading;
using Act.Shared.Utilities;
using Act.Shared.Win32;
using System.Diagnostics;

using Act.Outlook.Service.AppCommon;
using System.Collections;

namespace DRADEVAN.Outlook.Service
{
    static class Program
    {
        private static MainForm theForm;

        #region CONSTANTS
        private const string DEBUG_PARM = "-debug";
        /// <summary>
        /// Used as the event log source name for every entry written here.
        /// </summary>
        private static string EVENTLOG_PROGRAM = "APFW.OUTLOOK.SERVICE";
        /// <summary>
        /// Both MainForm's title and GetMainFormHandle's search use this format, so they must match
        /// exactly. For example, user "jsmith" gives "APFW.OUTLOOK.SERVICE - jsmith".
        /// </summary>
        private const string WINDOW_TITLE_FORMAT_STRING = "APFW.OUTLOOK.SERVICE - {0}";
        /// <summary>
        /// Base of the cache key for forwarded arguments. It is also handed to MainForm so the form
        /// can rebuild the full key.
        /// </summary>
        private const string DEVCACHE_COMMANDLINE_KEY = "ACT! Premium for Web OutlookService Command Line Info";
        #endregion

        #region METHOD Main()
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                // Returns false when another process already owns the named mutex.
                if (SingletonApp.IsFirstInstance())
                {
                    // The culture is set before the form is built, so its resources load in the
                    // installed language.
                    SetThreadCultureToInstalled();

                    try
                    {
                        EventLog.WriteEntry(EVENTLOG_PROGRAM,
                            string.Format("Starting {0}", EVENTLOG_PROGRAM),
                            EventLogEntryType.Information);
                    }
                    catch (Exception eventlog_ex)
                    {
                        // A failed event log write is shown only when "-debug" was passed.
                        // Otherwise it is ignored and startup continues.
                        if (Debugging(args).Equals(true))
                        {
                            MessageBox.Show(eventlog_ex.Message,
                                Application.ProductName,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
                        }
                    }


                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    theForm = new MainForm(args, new APFWProviderConfig(),
                        string.Format(WINDOW_TITLE_FORMAT_STRING, Environment.UserName), // title
                        DEVCACHE_COMMANDLINE_KEY // devCache key
                    );

                    Application.Run(theForm);
                }
                else
                {
                    // A second launch with no arguments has nothing to forward and simply exits.
                    if ((args != null) && (args.Length > 0))
                    {
                        PassArgumentsToFirstInstance(args);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                    Application.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
        #endregion

        #region METHOD SetThreadCultureToInstalled()
        private static void SetThreadCultureToInstalled()
        {
            // Used when the "Installation" section is absent or reading it throws.
            string installedLanguage = "en-us";
            try
            {
                Hashtable ht = (Hashtable)ConfigurationManager.GetSection("Installation");
                if(ht != null)
                {
                    // Convert.ToString turns a missing entry into an empty string, and new
                    // CultureInfo("") then gives the invariant culture.
                    installedLanguage = Convert.ToString(ht["installedLanguage"]);
                }
            }
            catch(Exception)
            {
            }
            // An unknown culture name throws here, outside the try. Main's catch then shows the
            // error and the form never starts.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(installedLanguage);
            AysncThreadCultureInfo.ThreadUICultureInfo = Thread.CurrentThread.CurrentUICulture;
        }
        #endregion

        #region METHOD Debugging(string[])
        private static bool Debugging(string[] args)
        {
            bool retVal = false;
            foreach (string arg in args)
            {
                // An exact, case-sensitive match: "-Debug" does not count.
                if (arg.Equals(DEBUG_PARM))
                {
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }
        #endregion

        #region METHOD PassArgumentsToFirstInstance(string[])
        private static void PassArgumentsToFirstInstance(string[] args)
        {
            IntPtr mainFormHandle = GetMainFormHandle();

            // A zero handle means no top-level window has the expected title. The arguments are
            // then dropped after logging.
            if (mainFormHandle == IntPtr.Zero)
            {
                try
                {
                    EventLog.WriteEntry(
                        Program.EVENTLOG_PROGRAM,
                        "Could not get main forms handle to pass command line args.",
                        EventLogEntryType.Error);
                }
                catch (Exception eventlog_ex)
                {
                    if (Debugging(args).Equals(true))
                    {
                        MessageBox.Show(eventlog_ex.Message,
                            Application.ProductName,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }
                }
                return;
            }

            DevCache cache = null;
            int keyParm = 0;
            try
            {

                // Next(1, Int32.MaxValue) yields 1 to 2147483646, so concurrent launches get
                // distinct cache entries. For example, 12345 gives the key "...Command Line Info
                // 12345".
                Random r = new Random();
                cache = new DevCache();
                keyParm = r.Next(1, Int32.MaxValue);
                // The arguments are written before the message is sent, so the entry exists when
                // the first instance looks it up.
                cache.WriteObject(DEVCACHE_COMMANDLINE_KEY + " " + keyParm, args);

                // The random number travels as wParam so the receiver can rebuild the cache key;
                // lParam is unused.
                User32.SendMessage(mainFormHandle, MainForm.WM_SHARED_COMMAND_LINE_INFO_READY, keyParm, 0);
            }
            finally
            {
                // Runs even if the write or send throws; that exception then reaches Main's catch.
                if (cache != null)
                {
                    cache.Close();
                    cache.Dispose();
                }
                cache = null;
            }
        }
        #endregion

        public static IntPtr GetMainFormHandle()
        {
            // A null parent and class name searches top-level windows by title alone.
            return User32.FindWindowEx(
                IntPtr.Zero,
                IntPtr.Zero,
                null,
                string.Format(WINDOW_TITLE_FORMAT_STRING, Environment.UserName));
        }
    }
}

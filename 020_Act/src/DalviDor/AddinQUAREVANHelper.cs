/*
 * Finds the external sync program through the Act! install path recorded in the registry, and asks
 * it to run an Outlook or Google sync. The constructor resolves the executable path once and
 * caches whether the file exists. StartSync then looks for the program's window by class name. If
 * there is none, it launches the executable, and it posts a command message to the window it ends
 * up with. LaunchSync refreshes the shared window handle after the new process goes idle, so
 * StartSync rereads that handle after the launch attempt. Outcomes are logged through one static
 * Logger and reported to the user in a message box.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Windows;

namespace DalviDor
{
    public class AddinQUAREVANHelper
    {
        /// <summary>
        /// Source name written into every log line from this class.
        /// </summary>
        private const string LOG_SOURCE = "AddinQUAREVANHelper";
        /// <summary>
        /// Static, so all helper instances write through this one Logger and its single log file.
        /// </summary>
        private static Logger _log = new Logger();

        /// <summary>
        /// Type of service provider for Act! Premium instance, will determine path used for registry key
        /// </summary>
        public enum ServiceProviderType
        {
            /// <summary>
            /// Windows instance
            /// </summary>
            Windows,
            /// <summary>
            /// Web instance
            /// </summary>
            Web,
            /// <summary>
            /// The sync program's own instance (its install path is read as for Web)
            /// </summary>
            QUAREVAN
        }

        /// <summary>
        /// Relative path appended to the registry install path; for example, an InstallPath of
        /// C:\Program Files\ACT gives C:\Program Files\ACT\Integration Services Patch for
        /// Act!\QUAREVAN.EXE.
        /// </summary>
        private const string SYNC_PROCESS_PATH = @"Integration Services Patch for Act!\QUAREVAN.EXE";
        /// <summary>
        /// Milliseconds that LaunchSync waits for the started process to reach input idle.
        /// </summary>
        private const int WAIT_FOR_SYNC_PROCESS_IDLE = 5000; // ms

        private const int WM_USER = 0x0400;
        /// <summary>
        /// Message id posted to the sync window; the command travels in wParam and ACT_VERSION in
        /// lParam.
        /// </summary>
        private const int WM_QUAREVAN_MSG = 0x0a3a;

        /// <summary>
        /// Sent as lParam with every posted command.
        /// </summary>
        public const uint ACT_VERSION = 2592;
        /// <summary>
        /// Command codes carried in wParam; StartSync posts OUTLOOK_SYNC or GOOGLE_SYNC, and
        /// RELOAD_SETTINGS for any other SyncRequestType value.
        /// </summary>
        public const uint RELOAD_SETTINGS = 0;
        public const uint OUTLOOK_SYNC = 1;
        public const uint GOOGLE_SYNC = 2;
        public const uint HALT_SYNC = 3;
        public const uint VERIFY_URL = 4;

        /// <summary>
        /// Set once by the constructor; while false, StartSync neither launches nor posts anything.
        /// </summary>
        private bool _syncIsAvailable = false;
        /// <summary>
        /// Executable path found by SyncIsAvailable; stays null when no file was found.
        /// </summary>
        private string _syncProcessFullPath = null;
        /// <summary>
        /// Last handle returned by FindWindow, with 0 meaning no window; both StartSync and
        /// LaunchSync overwrite it.
        /// </summary>
        private int _windowHandle = 0;

        /// <summary>
        /// Looks up a top-level window by class name; a null window name matches any title.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindowA", SetLastError = true)]
        static extern int FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Queues the message without waiting for the window to handle it; a nonzero return means
        /// it was queued.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern int PostMessage(IntPtr hWnd, Int32 wMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("User32.dll", SetLastError = true)]
        public static extern int SendMessageTimeout(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam,
            uint fuFlags, uint timeout, IntPtr lpdwResult);

        /// <summary>
        /// The assignment inside the if keeps the availability result for later StartSync calls,
        /// while the ref argument fills _syncProcessFullPath on success.
        /// </summary>
        public AddinQUAREVANHelper(ServiceProviderType serviceProviderType)
        {
            if (_syncIsAvailable = SyncIsAvailable(serviceProviderType, ref _syncProcessFullPath))
            {
                _log.WriteDebug(LOG_SOURCE, $"AddinQUAREVANHelper * SyncIsAvailable[{_syncProcessFullPath}]");
            }
            else
            {
                _log.WriteDebug(LOG_SOURCE, "!!! AddinQUAREVANHelper * Sync NOT FOUND (not installed?)");
            }
        }

        /// <summary>
        /// Chooses which sync StartSync requests and which -user argument LaunchSync passes.
        /// </summary>
        public enum SyncRequestType
        {
            Outlook = 0,
            Google = 1
        }

        /// <summary>
        /// Asks the sync program to run the requested sync and shows the outcome in a message box;
        /// exceptions are only logged, so no box appears in that case.
        /// </summary>
        public void StartSync(SyncRequestType syncRequestType)
        {
            try
            {
                _log.WriteDebug(LOG_SOURCE, ">>StartSync");

                string syncTarget = "Unknown";
                // Defaults used when syncRequestType is neither Outlook nor Google; for example,
                // (SyncRequestType)5 posts RELOAD_SETTINGS.
                UInt32 syncCommand = RELOAD_SETTINGS;
                string syncCommandName = "RELOAD_SETTINGS";
                string status = String.Empty;

                switch (syncRequestType)
                {
                    case SyncRequestType.Outlook:
                        syncTarget = "Outlook";
                        syncCommand = OUTLOOK_SYNC;
                        syncCommandName = "OUTLOOK_SYNC";
                        break;

                    case SyncRequestType.Google:
                        syncTarget = "Google";
                        syncCommand = GOOGLE_SYNC;
                        syncCommandName = "GOOGLE_SYNC";
                        break;
                }

                _log.WriteDebug(LOG_SOURCE,
                    $"StartSync * syncTarget {syncTarget} command {syncCommandName} ({syncCommand})");

                // Checks for an already running instance before deciding whether to launch one.
                _windowHandle = FindWindow("ActQUAREVANDlg", null);

                _log.WriteDebug(LOG_SOURCE, $"StartSync * windowHandle={_windowHandle}");

                if (_syncIsAvailable)
                {
                    // Launches only when no window was found; on success LaunchSync has already
                    // stored the new handle in _windowHandle, which the next check reads.
                    if ((_windowHandle == 0) && !LaunchSync(syncRequestType))
                    {
                        _log.WriteDebug(LOG_SOURCE, "StartSync * tried to launch sync");
                        status = $"Failed launching external contacts/calendar sync ({syncTarget})";
                    }

                    // Also reached after a launch, so a started process whose window was found
                    // gets the command; after a failed launch the handle is still 0 and the
                    // failure status stands.
                    if (_windowHandle != 0)
                    {
                        _log.WriteDebug(LOG_SOURCE, $"StartSync * sending command {syncCommandName}");

                        // Send sync request
                        int commandResult = PostMessage((IntPtr)_windowHandle, WM_QUAREVAN_MSG, (IntPtr)syncCommand, (IntPtr)ACT_VERSION);

                        _log.WriteDebug(LOG_SOURCE, $"StartSync * command result {commandResult}");

                        status = $"Sent sync command {syncCommandName} to {syncTarget}";
                    }
                }
                else
                {
                    status = "Sync application not found";
                }

                _log.WriteDebug(LOG_SOURCE, $"StartSync * {status}");

                // Shown for every outcome that reaches this line, including the case where the
                // sync program was not found.
                MessageBox.Show(status, "External sync");

                _log.WriteDebug(LOG_SOURCE, "<<StartSync");
            }
            catch (Exception ex)
            {
                _log.WriteDebug(LOG_SOURCE, $"!!! StartSync * failed: {ex.Message}");
            }
        }

        /// <summary>
        /// Starts the executable with arguments for the sync type and waits up to
        /// WAIT_FOR_SYNC_PROCESS_IDLE ms for it to go idle. It returns true only when the process
        /// went idle, after refreshing _windowHandle. Exceptions, such as a failed start, are
        /// logged and give false.
        /// </summary>
        private bool LaunchSync(SyncRequestType syncRequestType)
        {
            bool launched = false;

            try
            {
                _log.WriteDebug(LOG_SOURCE, ">>LaunchSync");

                string commandLineArguments = "-icon";

                switch (syncRequestType)
                {
                    case SyncRequestType.Outlook:
                        // Yields "-icon -user=o"; Google gives "-icon -user=g"; any other value
                        // keeps just "-icon".
                        commandLineArguments = string.Join(" ", commandLineArguments, "-user=o");
                        break;

                    case SyncRequestType.Google:
                        commandLineArguments = string.Join(" ", commandLineArguments, "-user=g");
                        break;
                }

                bool activeMessageFilterNotAvailable = false;

                _log.WriteDebug(LOG_SOURCE, $"LaunchSync * starting process {_syncProcessFullPath} {commandLineArguments}");

                using (Process process = new Process())
                {
                    process.StartInfo.FileName = _syncProcessFullPath;
                    process.StartInfo.Arguments = commandLineArguments;
                    // Runs the program from the folder that contains it.
                    process.StartInfo.WorkingDirectory = Path.GetDirectoryName(_syncProcessFullPath);
                    process.StartInfo.CreateNoWindow = false;
                    process.Start();

                    _log.WriteDebug(LOG_SOURCE, "LaunchSync * waiting for process idle");
                    // True once the process is waiting for input, false if the wait times out.
                    // Disposing the Process object afterwards releases the handle without ending
                    // the program.
                    activeMessageFilterNotAvailable = process.WaitForInputIdle(WAIT_FOR_SYNC_PROCESS_IDLE);
                }

                if (activeMessageFilterNotAvailable)
                {
                    _log.WriteDebug(LOG_SOURCE, "LaunchSync * got idle, finding window");
                    _windowHandle = FindWindow("ActQUAREVANDlg", null);
                    // Reported as launched even when FindWindow returns 0; StartSync then posts
                    // nothing.
                    launched = true;

                    _log.WriteDebug(LOG_SOURCE, $"LaunchSync * windowHandle={_windowHandle}, launched={launched}");
                }
                else
                {
                    _log.WriteDebug(LOG_SOURCE, $"LaunchSync * not idle by {WAIT_FOR_SYNC_PROCESS_IDLE} seconds");
                }

                _log.WriteDebug(LOG_SOURCE, "<<LaunchSync");
            }
            catch (Exception ex)
            {
                _log.WriteDebug(LOG_SOURCE, $"!!! LaunchSync * failed: {ex.Message}");
            }

            return launched;
        }

        /// <summary>
        /// Checks the 32-bit registry view first, then the 64-bit view. It writes the path through
        /// the ref argument only on success. Any exception is logged and false is returned.
        /// </summary>
        private bool SyncIsAvailable(ServiceProviderType serviceProviderType, ref string syncProcessFullPath)
        {
            bool syncIsAvailable = false;

            try
            {
                _log.WriteDebug(LOG_SOURCE, ">>SyncIsAvailable");

                // Check for 32 bit Act Premium install only
                string fullPath = Path.Combine(GetActInstallPath(serviceProviderType) ?? string.Empty, SYNC_PROCESS_PATH);

                if (syncIsAvailable = File.Exists(fullPath))
                {
                    syncProcessFullPath = fullPath;
                }
                else
                {
                    // Could easily be 64 bit - check again
                    fullPath = Path.Combine(GetActInstallPath(serviceProviderType, true) ?? string.Empty, SYNC_PROCESS_PATH);
                    // For example, C:\Program Files\ACT\... becomes C:\Program Files (x86)\ACT\...
                    fullPath = fullPath.Replace("Program Files", "Program Files (x86)");

                    _log.WriteDebug(LOG_SOURCE, "64bit fullPath:" + fullPath);

                    if (syncIsAvailable = File.Exists(fullPath))
                    {
                        syncProcessFullPath = fullPath;
                    }
                }

                _log.WriteDebug(LOG_SOURCE, $"<<SyncIsAvailable * found? {syncIsAvailable}");
            }
            catch (Exception ex)
            {
                _log.WriteDebug(LOG_SOURCE, $"SyncIsAvailable * {ex.Message}");
            }

            return syncIsAvailable;
        }

        /// <summary>
        /// Reads the 32-bit registry view.
        /// </summary>
        private static string GetActInstallPath(ServiceProviderType serviceProviderType)
        {
            return GetActInstallPath(serviceProviderType, false);
        }

        /// <summary>
        /// Reads InstallPath from HKLM\SOFTWARE\&lt;keyPath&gt; in the chosen registry view,
        /// returning null if a key is missing or the value is not a string. Only Windows uses
        /// Act\Install; Web and QUAREVAN share the other key.
        /// </summary>
        private static string GetActInstallPath(ServiceProviderType serviceProviderType, bool is64bit)
        {
            // Change based on service provider type

            string keyPath = serviceProviderType ==
                             ServiceProviderType.Windows ?
                             @"Act\Install" :
                             @"ACT Premium for Web Outlook Integration";

            string actPremiumInstallPath = null;

            // On 64-bit Windows the 32-bit view redirects SOFTWARE to its WOW6432Node subtree.
            using (var hklm = RegistryKey.OpenBaseKey(
                RegistryHive.LocalMachine,
                is64bit /* Act! Premium is 32bit, so is QUAREVAN at this time */ ?
                    RegistryView.Registry64 :
                    RegistryView.Registry32))
            {
                _log.WriteDebug(LOG_SOURCE, $"HKLMSOFTWARE_KeyValue * HKLM {hklm?.Name}");

                using (var software = hklm?.OpenSubKey(@"SOFTWARE"))
                {
                    _log.WriteDebug(LOG_SOURCE, $"HKLMSOFTWARE_KeyValue * SOFTWARE {software?.Name}");

                    using (var actPremium = software?.OpenSubKey(keyPath) ?? null)
                    {
                        _log.WriteDebug(LOG_SOURCE, $"HKLMSOFTWARE_KeyValue * key {actPremium?.Name}");

                        // The as cast gives null for a non-string value instead of throwing.
                        actPremiumInstallPath = actPremium?.GetValue("InstallPath") as string;
                    }
                }
            }

            return actPremiumInstallPath;
        }

    }
}

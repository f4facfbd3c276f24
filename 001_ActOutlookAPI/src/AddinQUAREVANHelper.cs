/*
 * Finds an external sync executable through an install path read from the registry, starts it when
 * its window is absent, and posts a command message to that window. The constructor decides once
 * whether the executable exists and where it is. StartSync maps the request type to a command,
 * looks up the window by class name and calls LaunchSync only when no window is found. LaunchSync
 * writes the shared _windowHandle field, which StartSync checks again before posting. Every
 * failure is logged and swallowed, so callers get no result or exception.
 */
using Act.WebAPI;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace Act.Outlook.API
{
    /// <summary>
    /// Finds, starts and signals the external sync program through its window of class
    /// "ActQUAREVANDlg". Whether the program exists, and its path, are fixed at construction.
    /// </summary>
    public class AddinQUAREVANHelper
    {
        #region class-level declarations

        private const string LOG_SOURCE = "AddinQUAREVANHelper";
        /// <summary>
        /// ServiceContainer registers an ILogSupport when it is first built, so this lookup finds
        /// one.
        /// </summary>
        private ILogSupport _log;

        /// <summary>
        /// Relative path that is appended to the InstallPath value read from the registry.
        /// </summary>
        private const string SYNC_PROCESS_PATH = "Integration Services Patch for Act!\\QUAREVAN.EXE";
        /// <summary>
        /// Milliseconds passed to WaitForInputIdle: 5 * 1000 = 5000 ms.
        /// </summary>
        private const int WAIT_FOR_SYNC_PROCESS_IDLE = 5 * 1000;

        private const int WM_USER = 0x0400;
        /// <summary>
        /// WM_USER (0x0400 = 1024) + 90 gives message 1114; it carries the command in wParam and
        /// ACT_VERSION in lParam.
        /// </summary>
        private const int WM_QUAREVAN_MSG = WM_USER + 90;         // send message for sync / configure / halt
        private const uint ACT_VERSION = 2592;

        // Sync types
        public const uint RELOAD_SETTINGS = 0;
        /// <summary>
        /// Command codes sent as wParam; StartSync only ever posts RELOAD_SETTINGS (0),
        /// OUTLOOK_SYNC (1) or GOOGLE_SYNC (2).
        /// </summary>
        public const uint OUTLOOK_SYNC = 1;
        public const uint GOOGLE_SYNC = 2;
        public const uint HALT_SYNC = 3;
        public const uint VERIFY_URL = 4;

        /// <summary>
        /// Manual matches no case in either switch, so it sends RELOAD_SETTINGS and launches with
        /// "-icon" alone.
        /// </summary>
        public enum SyncRequestType
        {
            Outlook = 0,
            Google = 1,
            Manual = 2
        }

        /// <summary>
        /// Only Windows selects the "Act\\Install" key in GetActInstallPath; Web and
        /// ActOutlookQUAREVAN both select the other key.
        /// </summary>
        public enum ServiceProviderType
        {
            Windows = 0,
            Web = 1,
            ActOutlookQUAREVAN = 2
        }

        private readonly bool _syncIsAvailable;
        private readonly string _syncProcessFullPath;

        /// <summary>
        /// Zero means no window was found; it is overwritten on every StartSync and again by
        /// LaunchSync after a launch.
        /// </summary>
        private int _windowHandle;
        #endregion

        #region external methods
        /// <summary>
        /// With a null title, any top-level window of the given class matches; the result is 0 when
        /// there is none.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindowA", SetLastError = true)]
        private static extern int FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern int PostMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("User32.dll", SetLastError = true)]
        public static extern int SendMessageTimeout(IntPtr hWnd, uint Msg,
            IntPtr wParam, IntPtr lParam,
            uint fuFlags, uint timeout, IntPtr lpdwResult);
        #endregion

        #region constructor

        public AddinQUAREVANHelper(ServiceProviderType serviceProviderType)
        {
            _log = ServiceContainer.Current.Get<ILogSupport>();
            // SyncIsAvailable logs through _log, so _log must be assigned first; when nothing is
            // found the path stays null.
            _syncIsAvailable = SyncIsAvailable(serviceProviderType, ref _syncProcessFullPath);

            _log.LogDebug(_syncIsAvailable ? $"AddinQUAREVANHelper * SyncIsAvailable[{_syncProcessFullPath}]" : "!!! AddinQUAREVANHelper * Sync NOT FOUND (not installed?)");
        }
        #endregion

        #region StartSync
        public void StartSync(SyncRequestType syncRequestType)
        {
            try
            {
                _log.LogDebug(">>StartSync");

                var syncTarget = "Unknown";
                uint command = 0;
                var commandDisplay = "RELOAD_SETTINGS";
                var resultMsg = string.Empty;

                // Defaults cover any other value: target "Unknown" with command 0
                // (RELOAD_SETTINGS).
                switch (syncRequestType)
                {
                    case SyncRequestType.Outlook:
                        syncTarget = "Outlook";
                        command = OUTLOOK_SYNC;
                        commandDisplay = "OUTLOOK_SYNC";
                        break;
                    case SyncRequestType.Google:
                        syncTarget = "Google";
                        command = GOOGLE_SYNC;
                        commandDisplay = "GOOGLE_SYNC";
                        break;
                }

                _log.LogDebug($"StartSync * syncTarget {syncTarget} command {commandDisplay} ({command})");

                // The window is looked up even when the executable was not found, so the log
                // always shows the current handle.
                _windowHandle = FindWindow("ActQUAREVANDlg", null);
                _log.LogDebug($"StartSync * windowHandle={_windowHandle}");

                if (_syncIsAvailable)
                {
                    // The && short-circuits, so LaunchSync runs only when no window exists yet.
                    if ((_windowHandle == 0) && (!LaunchSync(syncRequestType)))
                    {
                        _log.LogDebug("StartSync * tried to launch sync");
                        resultMsg = $"Failed launching external contacts/calendar sync ({syncTarget})";
                    }

                    // Checked again because LaunchSync may have filled _windowHandle; if the
                    // launch reached idle but FindWindow still returned 0, nothing is posted and
                    // resultMsg stays empty.
                    if (_windowHandle != 0)
                    {
                        _log.LogDebug($"StartSync * sending command {commandDisplay}");
                        // PostMessage queues the message and returns at once without waiting for
                        // the sync program; a nonzero result only means it was queued.
                        var result = PostMessage(new IntPtr(_windowHandle), WM_QUAREVAN_MSG, new IntPtr(command), new IntPtr(ACT_VERSION));
                        _log.LogDebug($"StartSync * command result {result}");

                        resultMsg = $"Sent sync command {commandDisplay} to {syncTarget}";
                    }
                }
                else
                {
                    resultMsg = "Sync application not found";
                }

                _log.LogDebug($"StartSync * {resultMsg}");
                _log.LogDebug("<<StartSync");
            }
            catch (Exception ex)
            {
                _log.LogDebug($"!!! StartSync * failed: {ex.Message}");
            }
        }

        private bool LaunchSync(SyncRequestType syncRequestType)
        {
            var launched = false;

            try
            {
                _log.LogDebug(">>LaunchSync");

                // Outlook gives "-icon -user=o", Google gives "-icon -user=g", and any other type
                // gives just "-icon".
                var commandLineArgs = "-icon";
                switch (syncRequestType)
                {
                    case SyncRequestType.Outlook:
                        commandLineArgs = string.Join(" ", commandLineArgs, "-user=o");
                        break;
                    case SyncRequestType.Google:
                        commandLineArgs = string.Join(" ", commandLineArgs, "-user=g");
                        break;
                }

                var started = false;

                _log.LogDebug($"LaunchSync * starting process {_syncProcessFullPath} {commandLineArgs}");

                // start process, wait until idle
                using (var quarevanProcess = new Process())
                {
                    quarevanProcess.StartInfo.FileName = _syncProcessFullPath;
                    quarevanProcess.StartInfo.Arguments = commandLineArgs;
                    // The working directory is the executable's own folder, so relative files it
                    // opens resolve from there.
                    quarevanProcess.StartInfo.WorkingDirectory = Path.GetDirectoryName(_syncProcessFullPath);
                    quarevanProcess.StartInfo.CreateNoWindow = false;
                    quarevanProcess.Start();

                    _log.LogDebug("LaunchSync * waiting for process idle");
                    // Returns false if the process is not idle within 5000 ms; it throws if the
                    // process has no message loop, which the catch below turns into a false
                    // result.
                    started = quarevanProcess.WaitForInputIdle(WAIT_FOR_SYNC_PROCESS_IDLE);
                }

                if (started)
                {
                    _log.LogDebug("LaunchSync * got idle, finding window");
                    _windowHandle = FindWindow("ActQUAREVANDlg", null);
                    // Reported as launched once idle, even if FindWindow returns 0; StartSync then
                    // skips the post.
                    launched = true;
                    _log.LogDebug($"LaunchSync * windowHandle={_windowHandle}, launched={launched}");
                }
                else
                {
                    _log.LogDebug($"LaunchSync * not idle by {WAIT_FOR_SYNC_PROCESS_IDLE} seconds");
                }

                _log.LogDebug("<<LaunchSync");
            }
            catch (Exception ex)
            {
                _log.LogDebug($"!!! LaunchSync * failed: {ex.Message}");
            }

            return launched;
        }

        private bool SyncIsAvailable(ServiceProviderType serviceProviderType, ref string syncProcessFullPath)
        {
            var isAvailable = false;
            try
            {
                _log.LogDebug(">>SyncIsAvailable");
                // try 32bit(X86) path first
                var searchPath = Path.Combine(GetActInstallPath(serviceProviderType) ?? string.Empty, SYNC_PROCESS_PATH);

                // The assignment stores the File.Exists result and also drives the branch.
                if (isAvailable = File.Exists(searchPath))
                {
                    syncProcessFullPath = searchPath;
                }
                else // try 64bit path
                {
                    // Second attempt reads the 64-bit registry view, then rewrites "Program Files"
                    // to "Program Files (x86)"; for example "C:\Program Files\X" becomes
                    // "C:\Program Files (x86)\X".
                    searchPath = Path.Combine(GetActInstallPath(serviceProviderType, true) ?? string.Empty, SYNC_PROCESS_PATH);
                    searchPath = searchPath.Replace("Program Files", "Program Files (x86)");
                    _log.LogDebug("SyncIsAvailable 64bit path:" + searchPath);

                    if (isAvailable = File.Exists(searchPath))
                    {
                        syncProcessFullPath = searchPath;
                    }
                }

                _log.LogDebug($"<<SyncIsAvailable * found? {isAvailable}");
            }
            catch (Exception ex)
            {
                _log.LogDebug($"SyncIsAvailable * {ex.Message}");
            }
            // False when neither path exists or when an exception was thrown; in both cases
            // syncProcessFullPath is left unchanged.
            return isAvailable;
        }

        public static string GetActInstallPath(ServiceProviderType serviceProviderType)
        {
            // The single-argument overload reads the 32-bit view.
            return GetActInstallPath(serviceProviderType, false);
        }

        public static string GetActInstallPath(ServiceProviderType serviceProviderType, bool is64bit)
        {
            // Windows uses "Act\\Install"; every other provider type uses "ACT Premium for Web
            // Outlook Integration".
            var keyName = serviceProviderType == ServiceProviderType.Windows ? "Act\\Install" : "ACT Premium for Web Outlook Integration";
            if (!is64bit)
            {
                return Utilities.HKLMSOFTWARE_KeyValue(keyName, "InstallPath");
            }

            return Utilities.HKLMSOFTWARE_KeyValue64(keyName, "InstallPath");
        }
        #endregion
    }
}

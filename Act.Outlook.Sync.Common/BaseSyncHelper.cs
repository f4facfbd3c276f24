using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Act.Shared.Sync;
using Microsoft.Win32;
using Trace = Act.Shared.Diagnostics.Trace;
using TraceCategory = Act.Shared.Diagnostics.TraceCategory;

namespace Act.Outlook.Sync.Common
{
    /// <summary>What both sync helpers do: hand a command to the external sync tool, show a sync history.</summary>
    public abstract class BaseSyncHelper
    {
        private const string SyncProcessPath = @"Integration Services Patch for Act!\QUAREVAN.EXE";

        /// <summary>
        /// Starts the external sync tool (QUAREVAN.EXE under the CRM's install folder, HKLM SOFTWARE\Act\Install for the
        /// CRM desktop, SOFTWARE\ACT Premium for Web Outlook Integration for its web service) with the command and its
        /// data as arguments; false when the tool is not installed or does not start.
        /// </summary>
        public static bool LaunchAndSendCommand(ServiceProviderType serviceType, string command, string data)
        {
            string keyPath = serviceType == ServiceProviderType.Act ? @"SOFTWARE\Act\Install" : @"SOFTWARE\ACT Premium for Web Outlook Integration";
            string installPath;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
                installPath = key?.GetValue("InstallPath") as string;
            string path = Path.Combine(installPath ?? string.Empty, SyncProcessPath);
            if (!File.Exists(path))
            {
                Trace.WriteLine("BaseSyncHelper_LaunchAndSendCommand_SyncToolNotFound_" + path, TraceCategory.Debug, TraceLevel.Verbose);
                return false;
            }
            try
            {
                var start = new ProcessStartInfo(path, command + " \"" + data + "\"") { WorkingDirectory = Path.GetDirectoryName(path) };
                using (Process.Start(start))
                {
                }
                Trace.WriteLine("BaseSyncHelper_LaunchAndSendCommand_Sent_" + command, TraceCategory.Debug, TraceLevel.Verbose);
                return true;
            }
            catch (Exception e)
            {
                Trace.WriteLine("BaseSyncHelper_LaunchAndSendCommand_Failed_" + e.Message, TraceCategory.Debug, TraceLevel.Verbose);
                return false;
            }
        }

        public static void ShowSyncHistory(ISyncHistorySession session)
        {
            if (session == null) return;
            using (var window = new SyncHistoryForm(session))
                window.ShowDialog();
        }
    }
}

/*
 * Writes timestamped debug lines to a log file, but only when the application settings turn
 * logging on. The constructor reads the settings, picks the folder and opens the file. WriteDebug
 * then appends and flushes one line per call, optionally adding managed and native thread details.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace Act.Outlook.API.Services.Logging
{
    public class Logger
    {
        private readonly StreamWriter logStream;
        private readonly bool _logging;
        private readonly bool _includeThreadDetails;

        [DllImport("Kernel32", EntryPoint = "GetCurrentThreadId", ExactSpelling = true)]
        public static extern Int32 GetCurrentWin32ThreadId();

        public Logger()
        {
            // Logging stays off unless DebugLog is present and starts with Y or T in any case:
            // "yes" or "True" turns it on, while "1" or "on" does not. When it is off, no stream
            // is opened and WriteDebug returns at once.
            _logging = GetBoolsetting("DebugLog");

            if (!_logging)
                return;

            _includeThreadDetails = GetBoolsetting("DebugIncludeThreads");

            string logPath;
            if (HasSetting("LogPath"))
            {
                logPath = ConfigurationManager.AppSettings["LogPath"];
            }
            else
            {
                logPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DalviDor");
            }

            if (!Directory.Exists(logPath))
            {
                try
                {
                    Directory.CreateDirectory(logPath);
                }
                catch (Exception)
                {
                    // If the folder can't be created, logging is turned off instead of letting the
                    // constructor throw.
                    _logging = false;
                    return;
                }
            }
            // The file is named by local time to the second, so two loggers created within the
            // same second append to one file.
            var path = Path.Combine(logPath, $"{DateTime.Now.ToString("yyyyMMddHHmmss")}.log");
            logStream = File.AppendText(path);
        }

        private bool HasSetting(string settingKey)
        {
            return ConfigurationManager.AppSettings.AllKeys.Contains(settingKey);
        }

        private bool GetBoolsetting(string settingKey, bool defaultValue = false)
        {
            if (HasSetting(settingKey))
            {
                var setting = ConfigurationManager.AppSettings[settingKey];
                return setting.StartsWith("Y", StringComparison.OrdinalIgnoreCase) ||
                       setting.StartsWith("T", StringComparison.OrdinalIgnoreCase);
            }
            return defaultValue;
        }

        public void WriteDebug(string source, string text)
        {
            if (!_logging)
                return;

            string logText;
            if (_includeThreadDetails)
            {
                var currentThread = Thread.CurrentThread;
                // The native thread id is printed in hex with at least four digits, next to the
                // managed id, so both can be matched against other tools.
                logText = $"{DateTime.Now:O}, {source} * {text}, ManagedThreadId: {currentThread.ManagedThreadId} [0x{GetCurrentWin32ThreadId():x4}], IsThreadPoolThread: {currentThread.IsThreadPoolThread}, IsBackground: {currentThread.IsBackground}, ApartmentState: {currentThread.GetApartmentState()}";
            }
            else
            {
                logText = $"{DateTime.Now:O}, {source} * {text}";
            }

            logStream.WriteLine(logText);
            // Flushing after every line keeps the file up to date even if the stream is never
            // disposed.
            logStream.Flush();
        }

    }

}

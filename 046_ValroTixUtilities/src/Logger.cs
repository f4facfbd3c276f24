using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace ValroTix.Utilities
{
    /// <summary>
    /// The add-on's log: one line per entry, "time [LEVEL] text", appended to ValroTix.log in the
    /// user's local application data folder (ValroTix\Logs) and written to the trace listeners.
    /// </summary>
    public class Logger
    {
        private static readonly string[] levelNames = { "DEBUG", "INFO", "WARNING", "ERROR", "FATAL" };
        private static readonly object instanceLock = new object();
        private static Logger instance;

        private readonly Queue<string> pending = new Queue<string>();
        private readonly string logFile;
        private bool flushQueued;

        private Logger()
        {
            logFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ValroTix", "Logs", "ValroTix.log");
        }

        public static Logger GetInstance
        {
            get
            {
                lock (instanceLock)
                {
                    return instance ?? (instance = new Logger());
                }
            }
        }

        /// <summary>
        /// Queues the entry; a pool thread writes it, so the caller does not wait for the file.
        /// </summary>
        public void Enqueue(string message, LogLevel level = LogLevel.INFO)
        {
            lock (pending)
            {
                pending.Enqueue(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + levelNames[(int)level] + "] " + message);
                if (flushQueued)
                {
                    return;
                }
                flushQueued = true;
            }
            ThreadPool.QueueUserWorkItem(state => Flush());
        }

        /// <summary>
        /// Writes the entry, and any still queued before it, before returning.
        /// </summary>
        public void Log(string message, LogLevel level = LogLevel.INFO)
        {
            Enqueue(message, level);
            Flush();
        }

        /// <summary>
        /// The same instance as GetInstance, under the name 037's grid reads.
        /// </summary>
        public static Logger Instance => GetInstance;

        // The names 037's pieces write under; each writes at once, like Log.
        public void Write(string message, LogLevel level = LogLevel.INFO) => Log(message, level);
        public void LogMessage(string message, LogLevel level = LogLevel.INFO) => Log(message, level);
        public void writeLogMessage(string message, LogLevel level = LogLevel.INFO) => Log(message, level);
        public void WriteTrace(string message) => Log(message, LogLevel.DEBUG);
        public void Error(string message) => Log(message, LogLevel.ERROR);
        public void LogError(string message) => Log(message, LogLevel.ERROR);

        /// <summary>
        /// Logs the text as an error and shows it to the user.
        /// </summary>
        public void LogAndPromptError(string message)
        {
            Log(message, LogLevel.ERROR);
            MessageBox.Show(message, Message.MainMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void Flush()
        {
            lock (pending)
            {
                flushQueued = false;
                if (pending.Count == 0)
                {
                    return;
                }
                foreach (string line in pending)
                {
                    System.Diagnostics.Trace.WriteLine(line);
                }
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(logFile));
                    File.AppendAllLines(logFile, pending);
                }
                catch (IOException)
                {
                    // A locked or unwritable log file loses these lines; logging never stops the caller.
                }
                catch (UnauthorizedAccessException)
                {
                }
                pending.Clear();
            }
        }
    }
}

/*
 * Appends timestamped debug lines to a log file under the local application data folder, each
 * tagged with a source and the calling thread's details. The constructor creates the
 * ActIntegration folder if needed and opens a file named from the current time. WriteDebug
 * serialises writes across all Logger instances with one static lock and flushes after each line.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace DalviDor
{
    public class LogEntry
    {
        public int managedThreadId;
        public int currentWin32ThreadId;
        public bool isThreadPoolThread;
        public bool isBackground;
        public ApartmentState apartmentState;
        public string source;
        public string text;
    }

    public class Logger
    {
        private readonly StreamWriter logStream;

        private static readonly object writeLock = new object();

        [DllImport("Kernel32", EntryPoint = "GetCurrentThreadId", CallingConvention = CallingConvention.StdCall, ExactSpelling = true)]
        public static extern Int32 GetCurrentWin32ThreadId();

        public Logger()
        {
            string baseFolder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "ActIntegration");

            if (!Directory.Exists(baseFolder))
            {
                Directory.CreateDirectory(baseFolder);
            }

            // The name is local time to the second, so loggers created in the same second open the
            // same file; FileMode.Append and FileShare.ReadWrite let them share it.
            string logFilePath = Path.Combine(baseFolder, DateTime.Now.ToString("yyyyMMddHHmmss") + ".log");

            logStream = new StreamWriter(new FileStream(logFilePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite));
        }

        public void WriteDebug(string source, string text)
        {
            string logLine =
                $"{DateTime.Now.ToString("O")}, {source} " +
                $"* {text}" +
                $", ManagedThreadId: {Thread.CurrentThread.ManagedThreadId} [0x{GetCurrentWin32ThreadId().ToString("x4")}]" +
                $", IsThreadPoolThread: {Thread.CurrentThread.IsThreadPoolThread}" +
                $", IsBackground: {Thread.CurrentThread.IsBackground}" +
                $", ApartmentState: {Thread.CurrentThread.ApartmentState}";

            lock (writeLock)
            {
                // Seeks to the end first so lines another writer has added are not overwritten.
                logStream.BaseStream.Seek(0, SeekOrigin.End);
                logStream.WriteLine(logLine);
                logStream.Flush();
            }
        }
    }
}

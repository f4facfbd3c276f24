using System;
using System.Diagnostics;

namespace Act.Outlook.Addin.Shared
{
    /// <summary>The add-in's trace: lines go to the trace listeners (MONO_TRACE_LISTENER=Console.Out shows them).</summary>
    public static class AppTraceLogger
    {
        public static void LogMessage(string message)
        {
            LogMessage(message, LogLevel.INFO);
        }

        public static void LogMessage(string message, LogLevel level)
        {
            Trace.WriteLine(DateTime.Now.ToString("s") + " " + level + " " + message, "Act.Outlook.Addin");
        }
    }
}

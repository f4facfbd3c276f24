using System;
using System.Diagnostics;
using Act.Outlook.Service.Interfaces;

namespace Act.Outlook.Service.Shared
{
    /// <summary>Writes the add-in's log lines to the trace listeners (MONO_TRACE_LISTENER=Console.Out shows them).</summary>
    public class LoggingService : ILoggingService
    {
        public void Log(string message)
        {
            Trace.WriteLine(DateTime.Now.ToString("s") + " " + message, "Act.Outlook");
        }
    }
}

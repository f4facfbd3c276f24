// Stand-in for the CRM web host's event log writer (Act.Web.Framework.EventWriter): writes each event, with its source, type and id, to System.Diagnostics.Trace.
using System.Diagnostics;

namespace Act.Web.Framework
{
    public static class EventWriter
    {
        public static void WriteEvent(string message, EventLogEntryType type, int eventId, string source)
        {
            System.Diagnostics.Trace.WriteLine(source + " " + type + " " + eventId + ": " + message);
        }

        public static void WriteEvent(System.Exception exception, string source)
        {
            WriteEvent(exception.ToString(), EventLogEntryType.Error, 0, source);
        }
    }
}

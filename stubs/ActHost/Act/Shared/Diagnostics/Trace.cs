// Stand-in for the CRM host's trace log: writes each line, with its category and level, to System.Diagnostics.Trace.
using System.Diagnostics;

namespace Act.Shared.Diagnostics
{
    public static class Trace
    {
        public static void WriteLine(object value, TraceCategory category, TraceLevel level)
        {
            System.Diagnostics.Trace.WriteLine(level + " " + category + ": " + value);
        }
    }
}

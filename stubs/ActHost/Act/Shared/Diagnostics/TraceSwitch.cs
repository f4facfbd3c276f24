// Stand-in for the CRM host's per-assembly trace switch: a System.Diagnostics.TraceSwitch named after the assembly (level from the app config).
using System.Reflection;

namespace Act.Shared.Diagnostics
{
    public class TraceSwitch : System.Diagnostics.TraceSwitch
    {
        public TraceSwitch(Assembly assembly) : base(assembly.GetName().Name, assembly.FullName)
        {
        }
    }
}

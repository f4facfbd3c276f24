using System.Runtime.InteropServices;

namespace DalviDor
{
    /// <summary>
    /// The shared add-in core in its desktop flavour: the add-in (ThisAddIn) starts it, and records each e-mail itself
    /// against the CRM database when the core raises InjectHistory.
    /// </summary>
    [ComVisible(true)]
    public class Connect : Act.Outlook.Addin.Shared.Connect
    {
        public const string PROG_ID = "DalviDor.Connect";

        public Connect() : base(Services.GetServiceProvider(), PROG_ID, false)
        {
        }
    }
}

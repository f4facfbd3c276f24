// Stand-in for the CRM program's help provider: a WinForms HelpProvider that holds the help topic of the forms it serves.
using System.Windows.Forms;

namespace Act.Shared.Windows.Forms
{
    public class ACTHelpProvider : HelpProvider
    {
    }
}

// Stand-in for the CRM program's help manager: hands out help providers for its forms and opens the PDF guides of the install folder.
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Act.Shared.Windows.Forms;

namespace Act.UI.Help
{
    public class UIHelpManager
    {
        /// <summary>A help provider that opens the topic on F1 in the control.</summary>
        public static ACTHelpProvider GetHelpProvider(Control control, string topic)
        {
            ACTHelpProvider provider = new ACTHelpProvider();
            provider.SetHelpKeyword(control, topic);
            provider.SetShowHelp(control, true);
            return provider;
        }

        /// <summary>Opens the PDF file of that name in the folder with the program the system has for it.</summary>
        public void LaunchPDFFile(string fileName, string folder)
        {
            Process.Start(Path.Combine(folder, fileName));
        }
    }
}

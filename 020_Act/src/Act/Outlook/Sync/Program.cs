using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Act.Shared.Sync;

namespace Act.Outlook.Sync
{
    static class Program
    {
        /// <summary>
        /// Runs the tray program against the CRM web service; the command-line arguments are its verbs (SystemTray.ExecuteCommand).
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new SystemTray(new List<string>(args), ServiceProviderType.WebService));
        }
    }
}

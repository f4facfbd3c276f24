using System;
using System.Windows.Forms;
using Act.Outlook.Service.AppCommon;
using Act.Shared.Utilities;

namespace DRADEVAN.Outlook.Service
{
    /// <summary>
    /// The Outlook service's window: its title is how a second start finds it, the provider it runs with, and the
    /// command lines it was given, its own and those a second start hands on through the shared cache
    /// (WM_SHARED_COMMAND_LINE_INFO_READY, the number after the cache key in wParam).
    /// </summary>
    internal class MainForm : Form
    {
        internal const int WM_SHARED_COMMAND_LINE_INFO_READY = 0x8000 + 1;

        private readonly string devCacheKey;
        private readonly ListBox commandLines = new ListBox { Dock = DockStyle.Fill };

        public MainForm(string[] args, ProviderConfig providerConfig, string title, string devCacheKey)
        {
            this.devCacheKey = devCacheKey;
            Text = title;
            Width = 480;
            Height = 240;
            Provider provider = providerConfig.MainProvider;
            var providerLabel = new Label { Dock = DockStyle.Top, Text = "Provider: " + (provider != null ? provider.Name : "(none)") };
            Controls.Add(commandLines);
            Controls.Add(providerLabel);
            Console.WriteLine(providerLabel.Text);
            AddCommandLine(args);
        }

        private void AddCommandLine(string[] args)
        {
            if (args == null || args.Length == 0) return;
            string line = string.Join(" ", args);
            commandLines.Items.Add(line);
            Console.WriteLine("Command line: " + line);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_SHARED_COMMAND_LINE_INFO_READY)
            {
                using (var cache = new DevCache())
                    AddCommandLine(cache.ReadObject(devCacheKey + " " + m.WParam.ToInt32()) as string[]);
                return;
            }
            base.WndProc(ref m);
        }
    }
}

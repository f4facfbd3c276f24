/*
 * Dialog that reports a failed connection. It takes its texts from resources and builds a help
 * link whose language segment comes from the current UI culture. Clicking the link opens its text,
 * and Close shuts the dialog.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace Act.Outlook.API.Forms
{
    public partial class FailedToConnectMessageForm : Form
    {
        string _info;
        public FailedToConnectMessageForm()
        {
            InitializeComponent();

            // Captured before ConfigureStrings runs, because ConfigureStrings reads it.
            _info = Thread.CurrentThread.CurrentUICulture.Name;
            ConfigureStrings();
        }

        private void ConfigureStrings()
        {
            var hca = "en-us";

            this.lblMessage.Text = Properties.Resources.FailedToConnectDialog_lblMessage_Text;
            this.Text = Properties.Resources.FailedToConnectDialog_Title_Text;
            this.btnClose.Text = Properties.Resources.FailedToConnectDialog_BtnClose_Text;

            // Only the language part counts: "de-DE" gives "de", "fr-CA" gives "fr", and "en-GB"
            // or the invariant culture's empty name keeps "en-us".
            switch (_info.ToLower().Split('-')[0])
            {
                case "de":
                    hca = "de";
                    break;
                case "fr":
                    hca = "fr";
                    break;
                default:
                    break;
            }

            this.lnkActHelpUrl.Text = $"https://help.contoso.example/hc/{hca}/articles/360024432653";
        }

        private void lnkActHelpUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The label's text is the target, so whatever ConfigureStrings wrote is what gets
            // opened.
            Process.Start(this.lnkActHelpUrl.Text);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

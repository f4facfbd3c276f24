// Stand-in for the Infragistics.Shared about box: shows a licensed component's type and the licence it holds, or that it holds none.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Shared
{
    public class AboutDialog : Form
    {
        public AboutDialog(IUltraLicensedComponent component)
        {
            UltraLicense license = component.License;
            this.Text = "About " + component.GetType().Name;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(320, 110);
            this.MinimizeBox = this.MaximizeBox = false;
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.Padding = new Padding(12);
            label.Text = component.GetType().Assembly.GetName().Name + " " + component.GetType().Assembly.GetName().Version
                + "\n" + (license == null ? "No licence." : "Licence: " + license.ProductName);
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Dock = DockStyle.Bottom;
            this.Controls.Add(label);
            this.Controls.Add(ok);
            this.AcceptButton = ok;
        }
    }
}

using System.Linq;
using System.Windows.Forms;
using ValroTix.Lic;
using Xunit;

public class ActivationFormTests
{
    static Control Find(Control root, string name) => root.Controls.Find(name, true).Single();

    // The form shows the web activation control; Activate is refused (no licence server), the licence stays
    // unactivated, and the control's Close closes the form.
    [Fact]
    public void ActivationIsRefusedAndCloseClosesTheForm()
    {
        using (var form = new ActivationForm())
        {
            form.Show();
            Application.DoEvents();
            ((TextBox)Find(form, "activationKey")).Text = "AAAAA-BBBBB-CCCCC";
            ((Button)Find(form, "activate")).PerformClick();
            Assert.StartsWith("Activation failed", Find(form, "status").Text);
            Assert.False(QLicenseManager.GetInstance.IsLicenseActivated());
            ((Button)Find(form, "close")).PerformClick();
            Assert.False(form.Visible);
        }
    }
}

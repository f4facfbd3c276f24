using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Tests;
using Xunit;

public class LauncherTests
{
    [Fact]
    public void StartsTheFormInTheCultureAndShowsTheServiceError()
    {
        CultureInfo culture = Thread.CurrentThread.CurrentCulture, uiCulture = Thread.CurrentThread.CurrentUICulture;
        string shownIn = null, start = null, status = null;
        EventHandler idle = null;
        idle = (s, e) =>
        {
            Application.Idle -= idle;
            Form form = Application.OpenForms[0];
            shownIn = Thread.CurrentThread.CurrentUICulture.Name;
            ((TextBox)form.Controls["serviceName"]).Text = "NoSuchService";
            var button = (Button)form.Controls["startButton"];
            start = button.Text;
            button.PerformClick();
            status = form.Controls["statusLabel"].Text;
            form.Close();
        };
        Application.Idle += idle;
        try { Run.Main("StartStopSQLService", "de-DE"); }
        finally { Thread.CurrentThread.CurrentCulture = culture; Thread.CurrentThread.CurrentUICulture = uiCulture; }

        Assert.Equal("de-DE", shownIn);
        Assert.Equal("Start", start);
        // Mono has no service control manager: the form shows the error instead of a state.
        Assert.Equal(new NotImplementedException().Message, status);
    }
}

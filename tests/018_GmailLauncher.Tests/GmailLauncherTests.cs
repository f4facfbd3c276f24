using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GmailLauncher;
using Xunit;

public class GmailLauncherTests
{
    static string Pad()
    {
        string dir = Path.Combine(Path.GetTempPath(), "t018-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "T.xml"), "<ActData><User name=\"Chris\" password=\"secret\" contact=\"c1\"/>" +
            "<Contact id=\"c1\" FULLNAME=\"Ann Lee\" BUSINESS_EMAIL=\"ann@example.com\"/></ActData>");
        File.WriteAllText(Path.Combine(dir, "T.pad"), "<ACTDatabase name=\"T\" host=\"localhost\" location=\"T.xml\"/>");
        return Path.Combine(dir, "T.pad");
    }

    // The contact view holds an e-mail pick-list field, but the view type the plug-in compares with is a hidden
    // string, so it adds no Gmail button there.
    [Fact]
    public void ContactViewGetsNoButtonWhileTheViewNameIsHidden()
    {
        string output = Tests.Run.Main("PluginHost", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GmailLauncher.dll"),
            Pad(), "Chris", "secret", "Act.UI.IContactDetailView");
        Assert.Contains("loaded GmailLauncher.ActPlugin", output);
        Assert.Contains("added no menu item, toolbar item or button", output);
    }

    // The compose form refuses an empty To box (message, stays open) and hands the boxes on as comma lists.
    [Fact]
    public void ComposeFormNeedsAToAddressAndListsTheAddresses()
    {
        int messages = 0;
        var answer = new Timer { Interval = 100 };
        answer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray()) { messages++; f.DialogResult = DialogResult.OK; }
        };
        answer.Start();
        var form = new FormEmail(" ");
        form.Show();
        form.AcceptButton.PerformClick();
        Assert.Equal(1, messages);
        Assert.True(form.Visible);
        form.Controls.Find("txtTo", true)[0].Text = "ann@example.com; bob@example.com";
        form.Controls.Find("txtCC", true)[0].Text = " carl@example.com ";
        form.AcceptButton.PerformClick();
        answer.Dispose();
        Assert.Equal(DialogResult.OK, form.DialogResult);
        Assert.Equal("ann@example.com,bob@example.com", form.ToAddresses);
        Assert.Equal("carl@example.com", form.CCAddresses);
        Assert.Equal("", form.BCCAddresses);
    }
}

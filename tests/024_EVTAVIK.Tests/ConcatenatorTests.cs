using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.UI;
using EVTAVIK.Concatenator;
using Xunit;

public class ConcatenatorTests
{
    static string Pad()
    {
        string dir = Path.Combine(Path.GetTempPath(), "t024-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "T.xml"), "<ActData><User name=\"Chris\" password=\"secret\"/>" +
            "<Table name=\"TBL_CONTACT\"><Field column=\"NICKNAME\" name=\"Nickname\" type=\"InitialCaps\"/></Table>" +
            "<Contact id=\"c1\" FIRSTNAME=\"Pat\" LASTNAME=\"Lee\"/><Contact id=\"c2\" FIRSTNAME=\"Chris\"/>" +
            "<Contact id=\"c3\" FIRSTNAME=\"  \" LASTNAME=\"Ng\"/></ActData>");
        File.WriteAllText(Path.Combine(dir, "T.pad"), "<ACTDatabase name=\"T\" host=\"localhost\" location=\"T.xml\"/>");
        return Path.Combine(dir, "T.pad");
    }

    static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

    // The Tools command's path is a hidden resource, so no menu item is added; a view loaded afterwards makes the
    // plug-in's view handler fail on the button it never made.
    [Fact]
    public void NoToolsItemAndViewLoadFailsWhileThePathIsHidden()
    {
        string output = Tests.Run.Main("PluginHost", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EVTAVIK.dll"),
            Pad(), "Chris", "secret", "Act.UI.IContactDetailView");
        Assert.Contains("loaded EVTAVIK.Concatenator.ActPlugin", output);
        Assert.Contains("error in load view Act.UI.IContactDetailView: NullReferenceException", output);
        Assert.Contains("added no menu item, toolbar item or button", output);
    }

    // The command's dialog, as it opens on the contact list: no target is refused; then first and last name are
    // joined with the separator into the target field of every contact, the separator only where both have text.
    [Fact]
    public void ConcatenatesTwoFieldsIntoTheTargetOfEveryContact()
    {
        string pad = Pad();
        var app = new ActApplication();
        app.LogOn(pad, "Chris", "secret");
        ContactFieldDescriptor[] fields = app.ActFramework.Contacts.GetContactFieldDescriptors();
        int dialogs = 0;
        var answer = new Timer { Interval = 100 };
        answer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray()) { dialogs++; f.DialogResult = DialogResult.Yes; }
        };
        answer.Start();
        using (var form = new CopyForm(app, fields, RecordType.Contact))
        {
            form.Show();
            Field<ComboBox>(form, "firstFieldComboBox").SelectedItem = fields.Single(f => f.ColumnName == "FIRSTNAME");
            Field<ComboBox>(form, "secondFieldComboBox").SelectedItem = fields.Single(f => f.ColumnName == "LASTNAME");
            Field<TextBox>(form, "separatorTextBox").Text = " ";
            Field<Button>(form, "copyButton").PerformClick();
            Assert.Equal(1, dialogs);
            Field<ComboBox>(form, "targetFieldComboBox").SelectedItem = fields.Single(f => f.ColumnName == "NICKNAME");
            Field<Button>(form, "copyButton").PerformClick();
            Assert.Equal(2, dialogs);
        }
        answer.Dispose();
        var fw = new ActFramework();
        fw.LogOn(pad, "Chris", "secret");
        Assert.Equal(new[] { "Pat Lee", "Chris", "Ng" }, fw.Contacts.GetContacts().Cast<Contact>().Select(c => fields.Single(f => f.ColumnName == "NICKNAME").GetValue(c)));
        app.Dispose();
    }
}

using System;
using System.IO;
using System.Windows.Forms;
using Act.Outlook.Service.Interfaces;
using Act.Outlook.Service.Web;
using APFWCustomAction;
using Microsoft.Win32;
using Xunit;

// The rule action as its native caller drives it: the configuration dialog (its database list from the web add-in's
// settings, Web.xml, in a settings folder of the test's own), the action's settings in the registry, the setting
// string, and the native entry point.
public unsafe class CustomActionTests : IDisposable
{
    readonly string settings = Path.Combine(Path.GetTempPath(), "029-" + Guid.NewGuid().ToString("N"));
    readonly Guid action = Guid.NewGuid();

    public CustomActionTests()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", settings);
        Directory.CreateDirectory(Path.Combine(settings, "ACT/Outlook"));
        File.WriteAllText(Path.Combine(settings, "ACT/Outlook/Web.xml"), "<OutlookWeb><AddressBook url=\"http://localhost:8043\" "
            + "virtualFolder=\"APFW\" host=\"crm-server\" database=\"Sales\" user=\"Chris\" password=\"D7040F7AEDE1\" padFile=\"Sales.pad\" default=\"true\"/></OutlookWeb>");
    }

    public void Dispose()
    {
        Registry.CurrentUser.DeleteSubKeyTree(@"Software\ACT\APFWCustomAction\" + action.ToString("B"), false);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
        Directory.Delete(settings, true);
    }

    // Parses a setting string as the native caller does: the options, and the database with the GUID it is saved under.
    static (bool priv, HistoryFormatOptions format, bool create, IDatabaseInfo db, ValueType guid) Parse(string setting)
    {
        bool priv, create;
        HistoryFormatOptions format;
        IDatabaseInfo db = null;
        ValueType guid = null;
        ActionConfigDlg.ParseSettingsString(setting, &priv, &format, &create, new APFWCustomization(), ref db, ref guid);
        return (priv, format, create, db, guid);
    }

    [Fact]
    public void DialogChoicesAreSavedAndTheSettingStringReadsThemBack()
    {
        Assert.True(Module1.AreAddressBooksConfigured(null));
        using (ActionConfigDlg dialog = Module1.CreateActionConfigDlg(""))
        {
            dialog.Show();
            Assert.Equal("Record History Action", dialog.Text);
            ((CheckBox)dialog.Controls.Find("historyPrivateCB", true)[0]).Checked = true;
            ((CheckBox)dialog.Controls.Find("createContacts", true)[0]).Checked = true;
            ((RadioButton)dialog.Controls.Find("asAttachmentRB", true)[0]).Checked = true;
            ((Button)dialog.Controls.Find("OKButton", true)[0]).PerformClick();
            Assert.False(dialog.Visible);

            IDatabaseInfo chosen = dialog.SelectedDatabase();
            Assert.Equal("Sales", chosen.Database);
            Module1.SaveDatabase(action, ref chosen, dialog.HistoryPrivate(), dialog.FormatOption(), dialog.CreateContact());
        }

        // The action's setting string names the GUID alone: the options come from the registry with the database.
        var saved = Parse(action.ToString("B") + ";");
        Assert.Equal((true, HistoryFormatOptions.EmailAsAttachment, true), (saved.priv, saved.format, saved.create));
        var db = Assert.IsType<WebABDatabaseItem>(saved.db);
        Assert.Equal(("crm-server", "Chris", "D7040F7AEDE1", "http://localhost:8043", "APFW", "Sales.pad"),
            (db.Host, db.UserName, db.Password, db.Url, db.VirtualFolderName, db.PadFile));
        Assert.Equal(action, saved.guid);

        // Spelled out, the options are the string's own and only the database is read from the registry.
        var spelled = Parse("public;DateTimeSubjectMessage;DoNotCreateContacts;" + action.ToString("B") + ";");
        Assert.Equal((false, HistoryFormatOptions.DateTimeSubjectMessage, false, "Sales"), (spelled.priv, spelled.format, spelled.create, spelled.db.Database));
    }

    [Fact]
    public void SettingStringFieldsFallBackToTheDefaults()
    {
        // An unknown format keeps the default; a last field without its closing semicolon is ignored.
        var parsed = Parse("Public;Bogus;CreateContacts");
        Assert.Equal((false, HistoryFormatOptions.DateTimeSubject, false, null), (parsed.priv, parsed.format, parsed.create, parsed.db));
        // No semicolon at all: nothing is parsed.
        parsed = Parse("Public");
        Assert.Equal((true, HistoryFormatOptions.DateTimeSubject, false), (parsed.priv, parsed.format, parsed.create));
        // A GUID with nothing saved under it: the defaults (private, the first format, no contacts) and no database.
        parsed = Parse(action.ToString("B") + ";");
        Assert.Equal((true, HistoryFormatOptions.DateTimeSubject, false, null), (parsed.priv, parsed.format, parsed.create, parsed.db));
    }

    [Fact]
    public void EntryPointReturnsAReferenceCountedRuleExtension()
    {
        var extension = (CActCustomAction*)Module1.ExchEntryPoint();
        Assert.Equal(2u, Module1.AddRef(extension));

        sbyte* name = stackalloc sbyte[8];
        fixed (byte* command = new byte[] { (byte)'R', (byte)'u', (byte)'l', (byte)'e', 0 })
        {
            Assert.Equal(0, Module1.CommandToDisplayName(extension, null, (sbyte*)command, name, 8));
            Assert.Equal("Rule", new string(name));
            Assert.Equal(-2147319786, Module1.CommandToDisplayName(extension, null, (sbyte*)command, name, 4));
        }
        Assert.Equal(-2147024809, Module1.CommandToDisplayName(extension, null, null, name, 8));

        Assert.Equal(1u, Module1.Release(extension));
        Assert.Equal(0u, Module1.Release(extension));
    }
}

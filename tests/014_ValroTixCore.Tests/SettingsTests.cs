using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ValroTix.Controls;
using ValroTix.Core;
using ValroTix.Shared;
using Xunit;

public class SettingsTests
{
    // A new table and field starts at its starting number, then goes up by one; names match in any case; the
    // counters are kept encrypted in the user's local file.
    [Fact]
    public void CountersGoUpByOneInTheLocalFile()
    {
        ActHelper.SetActFwk(Env.LogOn());
        var manager = new SequentialFieldManager(true);

        Assert.Equal(100, manager.IncrementFieldCounter("Orders", "Number", 100, true));
        Assert.Equal(101, manager.IncrementFieldCounter("ORDERS", "number", 100, true));
        Assert.Equal(5, manager.IncrementFieldCounter("Orders", "Other", 5, true));
        Assert.Equal(102, new SequentialFieldManager(false).IncrementFieldCounter("Orders", "Number", 100, true));
        Assert.DoesNotContain("Orders", File.ReadAllText(manager.ConfigFilePathLocal));
    }

    // A counters file that does not decrypt is kept as it was (the error is shown), not replaced by a fresh list.
    [Fact]
    public void AnUnreadableCountersFileIsKept()
    {
        ActHelper.SetActFwk(Env.LogOn());
        var manager = new SequentialFieldManager(true);
        string stored = "{\"Settings\":[{\"TableName\":\"Orders\",\"FieldAlias\":\"Number\",\"LastUsedNumber\":7}]}";
        File.WriteAllText(manager.ConfigFilePathLocal, stored);
        using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
        {
            timer.Tick += (s, e) => System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList().ForEach(f => f.Close());
            timer.Start();
            manager.IncrementFieldCounter("Orders", "Number", 100, true);
        }
        string after = File.ReadAllText(manager.ConfigFilePathLocal);
        File.Delete(manager.ConfigFilePathLocal);
        Assert.Equal(stored, after);
    }

    // Settings are kept per application (and per database); nothing saved gives null.
    [Fact]
    public void PersonalSettingsAreSavedAndLoaded()
    {
        var settings = new PersonalSettingsObject { ThemeName = ValroTixTheme.Dark };
        settings.DefaultLayouts.Add(new DefaultLayout { TableName = "Projects", LayoutName = "Wide" });
        settings.MailSettings.EmailAddress = "chris@example.com";
        settings.SequentialFields["Projects"] = new Dictionary<string, SequentialFieldProperties> { { "Number", new SequentialFieldProperties { Prefix = "P-" } } };
        Assert.Null(new PersonalSettingsManager("Tables").LoadConfig());
        Assert.True(new PersonalSettingsManager("Tables").SaveConfig(settings));

        PersonalSettingsObject read = new PersonalSettingsManager("Tables").LoadConfig();
        Assert.Equal(ValroTixTheme.Dark, read.ThemeName);
        Assert.Equal("Wide", read.DefaultLayouts.Single().LayoutName);
        Assert.Equal("chris@example.com", read.MailSettings.EmailAddress);
        Assert.Equal("P-", read.GetSeqSettingsByFieldAlias(read.GetSeqSettingsForTable("PROJECTS"), "number").Prefix);
        Assert.Null(new PersonalSettingsManager("Tables", "Demo").LoadConfig());
    }
}

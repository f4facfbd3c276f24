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

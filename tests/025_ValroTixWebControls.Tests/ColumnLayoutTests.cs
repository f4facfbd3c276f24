using System;
using System.IO;
using System.Linq;
using ValroTix.Core;
using ValroTix.Web.Controls;
using ValroTix.Web.Shared;
using Xunit;

// The column layout the grid and CustomizeColumns keep per table, grid kind, database and user (a JSON file in the
// user's application data folder, under a database name of the test's own, removed afterwards).
public class ColumnLayoutTests : IDisposable
{
    readonly string database = "VT" + Guid.NewGuid().ToString("N");
    string Folder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "4Logic eStudio - Local Data", database);

    public void Dispose()
    {
        if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
    }

    [Fact]
    public void LayoutIsSavedPerTableAndGridKindAndReadBack()
    {
        var saved = new GirdColumnPreferences();
        saved.Columns.Add(new CustomizeColumnsObject(CRecordType.CustomTable, "NAME"));
        saved.Columns.Add(new CustomizeColumnsObject(CRecordType.Contact, "FULLNAME"));
        Assert.True(new ColumnSettingsManager("Projects", GridLinkType.SubEntity, database, "Chris/Admin").SaveConfig(saved));

        var read = new ColumnSettingsManager("Projects", GridLinkType.SubEntity, database, "Chris/Admin").LoadConfig();
        Assert.Equal(new[] { "NAME", "FULLNAME" }, read.Columns.Select(c => c.FieldName));
        Assert.Null(new ColumnSettingsManager("Projects", GridLinkType.ListView, database, "Chris/Admin").LoadConfig());
        // The user's name loses the characters a file name cannot hold.
        string file = Directory.GetFiles(Folder, "ProjectsSubEntity", SearchOption.AllDirectories).Single();
        Assert.Equal("ChrisAdmin", Path.GetFileName(Path.GetDirectoryName(file)));
        // A file that is not a layout reads as none.
        File.WriteAllText(file, "not json");
        Assert.Null(new ColumnSettingsManager("Projects", GridLinkType.SubEntity, database, "Chris/Admin").LoadConfig());
    }
}

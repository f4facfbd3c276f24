using System;
using System.IO;
using Act.Framework;
using Act.Framework.CustomEntities;
using ValroTix.Core;
using Xunit;

public class TableManagerTests
{
    // The schema is kept encrypted in the workgroup's UserSettings folder; each save keeps the one before as backups
    // (UserSettings and WorkgroupSharedSettings); another manager loads it back.
    [Fact]
    public void SchemaIsSavedEncryptedInTheWorkgroupAndLoadedBack()
    {
        ActFramework framework = Env.LogOn();
        var manager = new TableManager { ActFwk = framework };
        manager.Initialize(true);
        Assert.Empty(manager.CustomTables);
        Assert.Empty(manager.Schema.TableSchemaSettings);
        Assert.Contains(manager.ContactFields, f => f.ColumnName == "BUSINESS_EMAIL");

        manager.Schema.TableSchemaSettings.Add(new TableSchemaSettings { TableName = "Projects", ShowContactTab = true });
        Assert.True(manager.SaveSchema());
        string saved = File.ReadAllText(manager.SchemaFilePath);
        Assert.Equal(Path.Combine(framework.SupplementalFileManager.Workgroup.Path, "UserSettings", "ValroTix.schm"), manager.SchemaFilePath);
        Assert.DoesNotContain("Projects", saved);
        manager.Schema.TableSchemaSettings[0].ShowGroupTab = true;
        Assert.True(manager.SaveSchema());
        Assert.Equal(saved, File.ReadAllText(manager.BackupSchemaFilePath));
        Assert.Equal(saved, File.ReadAllText(manager.BackupSchemaFilePath2));

        var other = new TableManager { ActFwk = framework };
        Assert.True(other.LoadSchema());
        TableSchemaSettings projects = other.Schema.GetSchemaSettingsByTableName("PROJECTS");
        Assert.True(projects.ShowContactTab && projects.ShowGroupTab);

        // A file that does not decrypt gives an empty schema, and false; that empty schema is not saved over the file.
        File.WriteAllText(manager.SchemaFilePath, "not a schema");
        Assert.False(other.LoadSchema());
        Assert.Empty(other.Schema.TableSchemaSettings);
        Assert.False(other.SaveSchema());
        Assert.Equal("not a schema", File.ReadAllText(manager.SchemaFilePath));
    }

    // A custom table is wrapped only after its key column is read through OLE DB, which Mono does not implement:
    // reading a created table back, and the start's OLE DB connection, fail here.
    [Fact]
    public void CustomTablesNeedOleDb()
    {
        ActFramework framework = Env.LogOn();
        var manager = new TableManager { ActFwk = framework };
        manager.Initialize(true);
        framework.CustomEntities.CreateCustomSubEntity("Projects", "Projects", ParentEntity.Contact, true);

        Assert.Throws<NotImplementedException>(() => manager.ReloadTables());
        Assert.Empty(manager.CustomTables);
        Assert.Throws<NotImplementedException>(() => new TableManager { ActFwk = framework }.Initialize());
    }

    // Without the demo table nothing is found or added; removing it fails after the lock, and the database is
    // unlocked again.
    [Fact]
    public void DemoDataNeedsItsTable()
    {
        ActFramework framework = Env.LogOn();
        var manager = new TableManager { ActFwk = framework };
        manager.Initialize(true);
        var demo = new DemoDataHelper(manager);

        Assert.False(demo.DoesDemoTableExist());
        demo.AddDemoData();
        Assert.Throws<NullReferenceException>(() => demo.RemoveDemoData());
        Assert.Equal(DatabaseLockType.Unlocked, framework.ActDatabase.RetrieveDatabaseLockInfo().LockType);
    }
}

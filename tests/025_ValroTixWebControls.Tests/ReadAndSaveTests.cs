using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.UI.WebControls;
using System.Xml;
using Act.Framework;
using Act.Framework.CustomEntities;
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit;
using DevExpress.XtraRichEdit;
using Newtonsoft.Json;
using ValroTix.Core;
using ValroTix.Web.Controls;
using Xunit;

// Steps of the designer bridge and the template editor run through their code-behind: the web portal's admin XML read
// as Schema.aspx and LayoutUpload.aspx read it, a template saved as the editor saves it, a value copied or swapped into
// a yes/no field as the copy and swap pages' callbacks write it into each record, and a parent link saved as the
// parent table wizard's callback saves it.
public class ReadAndSaveTests
{
    [Fact]
    public void AdminXmlWithAnEmptyDatabaseElementReadsAsNoDatabases()
    {
        var doc = new XmlDocument();
        doc.LoadXml("<virtualDirectoryStore><virtualDirectory name=\"APFW\"><database dbname=\"VTDemo\" dbHost=\"db1\"/></virtualDirectory>" +
            "<virtualDirectory name=\"Spare\"><database/></virtualDirectory></virtualDirectoryStore>");
        var admin = JsonConvert.DeserializeObject<AdminXML>(JsonConvert.SerializeXmlNode(doc));

        Assert.Equal(new[] { "APFW", "Spare" }, admin.virtualDirectoryStore.virtualDirectory.Select(v => v.Name));
        Assert.Empty(admin.virtualDirectoryStore.virtualDirectory[1].database);
        Assert.Equal("db1", admin.virtualDirectoryStore.virtualDirectory.SelectMany(v => v.database).Single(d => d.dbname == "VTDemo").dbHost);
    }

    [Fact]
    public void ATemplateWithoutExtensionIsSavedAsDoc()
    {
        string folder = Path.Combine(Path.GetTempPath(), "vt-template-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        try
        {
            string template = Path.Combine(folder, "Letter");
            File.WriteAllText(template, "Dear customer");
            new TemplateEditorSaving().Save(template);
            Assert.True(File.Exists(template + ".doc"));
        }
        finally { Directory.Delete(folder, true); }
    }

    [Fact]
    public void CopyingTrueOrSwappingAnEmptyValueIntoAYesNoFieldSetsIt()
    {
        WithDatabase("<Table name=\"Projects\" parent=\"TBL_CONTACT\"><Field column=\"DONE\" name=\"Done\" type=\"YesNo\"/>" +
            "<Field column=\"SHIPPED\" name=\"Shipped\" type=\"Boolean\"/></Table><Record table=\"Projects\"/>", framework =>
        {
            var manager = framework.CustomEntities.GetSubEntityManager<CustomSubEntity>(framework.CustomEntities.GetCustomSubEntities().Single());
            var done = manager.GetCustomEntityFieldDescriptors().Single(f => f.ColumnName == "DONE");
            var row = manager.GetCustomEntities().Single();
            typeof(CopyField).GetMethod("SetPropValue", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new CopyField(), new object[] { "True", done, row });
            Assert.Equal(true, done.GetValue(row));
            // The swap page writes the other field's value, here none, into a Boolean field.
            var shipped = manager.GetCustomEntityFieldDescriptors().Single(f => f.ColumnName == "SHIPPED");
            typeof(SwapField).GetMethod("InteropSwapFieldValues", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new SwapField(), new object[] { null, shipped, row });
            Assert.Equal(false, shipped.GetValue(row));
        });
    }

    [Fact]
    public void AParentLinkIsSavedForATableWithoutSchemaSettings()
    {
        WithDatabase("", framework =>
        {
            var tables = new TableManager { ActFwk = framework };
            tables.LoadSchema();
            var page = new ManageParentTables();
            Action<string, object> set = (field, value) => typeof(ManageParentTables).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, value);
            set("_tableManager", tables);
            set("hdnTableName", new HiddenField { Value = "Tasks" });
            set("cbParentTable", new ASPxComboBox { Text = "Projects" });
            set("cbLinkField", new ASPxComboBox { Text = "Project" });
            var save = new CallbackEventArgs("Save");
            typeof(ManageParentTables).GetMethod("ASPxCallback1_Callback", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { null, save });

            Assert.Equal("", save.Result);
            var saved = new TableManager { ActFwk = framework };
            saved.LoadSchema();
            Assert.Equal("Project", saved.Schema.GetSchemaSettingsByTableName("Tasks")?.GetParentSettingsByTableName("Projects")?.FieldName);
        });
    }

    // Runs a test logged on as Chris to a database of its own holding the given data, then removes it.
    static void WithDatabase(string data, Action<ActFramework> test)
    {
        string name = "VT" + Guid.NewGuid().ToString("N").Substring(0, 8), folder = Path.Combine(Path.GetTempPath(), name);
        Directory.CreateDirectory(folder);
        try
        {
            File.WriteAllText(Path.Combine(folder, "Data.pad"), "<ACTDatabase name=\"" + name + "\" host=\"localhost\" location=\"Data.xml\"/>");
            File.WriteAllText(Path.Combine(folder, "Data.xml"), "<ActData><User name=\"Chris\" password=\"secret\"/>" + data + "</ActData>");
            var framework = new ActFramework();
            framework.LogOn(Path.Combine(folder, "Data.pad"), "Chris", "secret");
            test(framework);
        }
        finally
        {
            foreach (string f in new[] { folder, Path.Combine(Path.GetTempPath(), "ActHost", name + "-workgroup") })
                try { Directory.Delete(f, true); } catch (IOException) { }
        }
    }
}

// TemplateEditor with a document open in its rich edit control, saved as the control's save button saves it.
public class TemplateEditorSaving : TemplateEditor
{
    public void Save(string path)
    {
        rich = new ASPxRichEdit();
        rich.Open(path, DocumentFormat.PlainText);
        rich.Saving += rich_OnSaving;
        rich.Save();
    }
}

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Act.Framework;
using Act.Framework.CustomEntities;
using DevExpress.Web.ASPxRichEdit;
using DevExpress.XtraRichEdit;
using Newtonsoft.Json;
using ValroTix.Web.Controls;
using Xunit;

// Steps of the designer bridge and the template editor run through their code-behind: the web portal's admin XML read
// as Schema.aspx and LayoutUpload.aspx read it, a template saved as the editor saves it, and a value copied into a
// yes/no field as the copy page's callback copies it into each record.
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
    public void CopyingTrueIntoAYesNoFieldSetsIt()
    {
        string name = "VTCopy" + Guid.NewGuid().ToString("N").Substring(0, 8), folder = Path.Combine(Path.GetTempPath(), name);
        Directory.CreateDirectory(folder);
        try
        {
            File.WriteAllText(Path.Combine(folder, "Copy.pad"), "<ACTDatabase name=\"" + name + "\" host=\"localhost\" location=\"Copy.xml\"/>");
            File.WriteAllText(Path.Combine(folder, "Copy.xml"), "<ActData><User name=\"Chris\" password=\"secret\"/><Table name=\"Projects\" parent=\"TBL_CONTACT\">" +
                "<Field column=\"DONE\" name=\"Done\" type=\"YesNo\"/></Table><Record table=\"Projects\"/></ActData>");
            var framework = new ActFramework();
            framework.LogOn(Path.Combine(folder, "Copy.pad"), "Chris", "secret");
            var manager = framework.CustomEntities.GetSubEntityManager<CustomSubEntity>(framework.CustomEntities.GetCustomSubEntities().Single());
            var done = manager.GetCustomEntityFieldDescriptors().Single(f => f.ColumnName == "DONE");
            var row = manager.GetCustomEntities().Single();
            typeof(CopyField).GetMethod("SetPropValue", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new CopyField(), new object[] { "True", done, row });
            Assert.Equal(true, done.GetValue(row));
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

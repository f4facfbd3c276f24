using System;
using System.IO;
using System.Linq;
using System.Xml;
using DevExpress.Web.ASPxRichEdit;
using DevExpress.XtraRichEdit;
using Newtonsoft.Json;
using ValroTix.Web.Controls;
using Xunit;

// Steps of the designer bridge and the template editor run through their code-behind: the web portal's admin XML read
// as Schema.aspx and LayoutUpload.aspx read it, and a template saved as the editor saves it.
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

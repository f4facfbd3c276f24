using System;
using System.IO;
using System.Linq;
using System.Text;
using Act.Framework;
using ValroTix.Core;
using ValroTix.Export;
using ValroTix.Export.FieldMapping;
using ValroTix.Lang;
using Xunit;

public class ExportTests
{
    static readonly string NL = Environment.NewLine;

    static string TempFile() => Path.Combine(Path.GetTempPath(), "vtx-" + Guid.NewGuid().ToString("N"));

    // A schema script is saved encrypted (over an older file) and loads back; a missing file loads as null.
    [Fact]
    public void SchemaScriptIsSavedAndLoadedBack()
    {
        var schema = new DatabaseSchemaObject();
        schema.TableSchemas.Add(new TableSchemaForExport { TableName = "Projects", LinkedToContacts = true });
        schema.TableSchemas[0].Fields.Add(new TableField { FieldName = "BUDGET", FieldDisplayName = "Budget", FieldType = CustomFieldType.Currency });
        schema.Picklists.Add(new ActPickList { PicklistName = "Stages" });
        schema.ActLayouts.Add(new ActLayout { LayoutName = "Contact Detail", LayoutType = CRecordType.ContactRecord });
        string file = TempFile();
        File.WriteAllText(file, "older script");

        Assert.True(new SchemaSerializer().SaveScript(schema, file));
        Assert.DoesNotContain("Projects", File.ReadAllText(file));
        DatabaseSchemaObject read = new SchemaSerializer().LoadScript(file);
        TableSchemaForExport table = Assert.Single(read.TableSchemas);
        Assert.True(table.LinkedToContacts);
        Assert.Equal(CustomFieldType.Currency, Assert.Single(table.Fields).FieldType);
        Assert.Equal("Stages", Assert.Single(read.Picklists).PicklistName);
        Assert.Equal(CRecordType.Contact, Assert.Single(read.ActLayouts).LayoutType);
        Assert.Null(new SchemaSerializer().LoadScript(file + ".missing"));
    }

    // 014's demo schema is a script text: the table DemoDataHelper fills, under contacts, with each column it sets.
    [Fact]
    public void DemoSchemaHoldsTheDemoTable()
    {
        TableSchemaForExport table = Assert.Single(new SchemaSerializer().LoadScript(SchemaFiles.Mortgage, false).TableSchemas);
        Assert.Equal(Strings.DemoDataHelper_General_Home_Loans, table.TableName);
        Assert.True(table.LinkedToContacts);
        Assert.Equal(new[] { Strings.Column_Name, Strings.Column_Description, Strings.Column_Loan_Type, Strings.Column_Lender, Strings.Column_Address,
            Strings.Column_Contact, Strings.Column_Start_Date, Strings.Column_Period, Strings.Column_Term, Strings.Column_Principal,
            Strings.Column_Initial_Repayment, Strings.Column_Initial_Principal_Repayment, Strings.Column_Initial_Variable_Interest_Fee,
            Strings.Column_First_Repayment_Interest_Rate, Strings.Column_LVR }, table.Fields.Select(f => f.FieldName));
    }

    // The token after "One" is a field: encoding turns a display name into Base64 of TABLE.COLUMN between the
    // (hidden) wrappers, an unknown one into "Select"; decoding drops an 8- and a 9-character wrapper and shows the
    // field's display name, an unknown field as an empty line. The hidden wrappers come back as numbers, which are
    // shorter, so a layout encoded here does not decode.
    [Fact]
    public void LayoutFieldsAreEncodedAndDecoded()
    {
        string folder = Path.Combine(Path.GetTempPath(), "vtx-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "db.pad"), "<ACTDatabase name=\"" + Path.GetFileName(folder) + "\" host=\"localhost\" location=\"db.xml\"/>");
        File.WriteAllText(Path.Combine(folder, "db.xml"), "<ActData><User name=\"Chris\" password=\"\"/></ActData>");
        var framework = new ActFramework();
        framework.LogOn(Path.Combine(folder, "db.pad"), "Chris", "");
        var manager = new TableManager { ActFwk = framework };
        manager.ReloadBaseEntityFields();
        Func<string, string> base64 = text => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

        string encoded = LayoutExportManager.EncodeLayoutForImport(manager, CRecordType.ContactRecord, "Field One e-mail  Field One Nickname");
        Assert.Equal("Field" + NL + "One" + NL + "#194" + base64("TBL_CONTACT.BUSINESS_EMAIL") + "#214" + NL + "Field" + NL + "One" + NL + "Select" + NL, encoded);
        string layout = "Field One 12345678" + base64("tbl_contact.business_email") + "123456789 One 12345678" + base64("TBL_CONTACT.NICKNAME") + "123456789";
        Assert.Equal("Field" + NL + "One" + NL + "E-mail" + NL + "One" + NL + NL, LayoutExportManager.DecodeLayoutForExport(manager, CRecordType.ContactRecord, layout));
        Assert.StartsWith("The key value could not be decoded.", Assert.Throws<Exception>(() => LayoutExportManager.DecodeLayoutForExport(manager, CRecordType.ContactRecord, "One " + encoded.Split('\n')[2].Trim())).Message);
    }

    // Field mappings are saved encrypted and load back; a missing file loads as null; a file that does not decrypt
    // fails with the (hidden) error text.
    [Fact]
    public void FieldMappingsAreSavedAndLoadedBack()
    {
        var mappings = new FieldMappings();
        mappings.ContactMappings.Add(new FieldMap { SourceField = "Mail", DestinationField = "E-mail", DuplicateCheck = true });
        string file = TempFile();

        Assert.True(new FieldMappingSerializer().SaveConfig(mappings, file));
        Assert.DoesNotContain("Mail", File.ReadAllText(file));
        FieldMap map = Assert.Single(new FieldMappingSerializer().LoadConfig(file).ContactMappings);
        Assert.Equal("E-mail", map.DestinationField);
        Assert.True(map.DuplicateCheck);
        Assert.Null(new FieldMappingSerializer().LoadConfig(file + ".missing"));
        File.WriteAllText(file, "not a mapping");
        Assert.StartsWith("#274", Assert.Throws<Exception>(() => new FieldMappingSerializer().LoadConfig(file)).Message);
    }
}

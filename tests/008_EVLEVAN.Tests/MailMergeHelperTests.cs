using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using ValroTix.MailMerge;
using Xunit;

public class MailMergeHelperTests
{
    static string Template()
    {
        string file = Path.Combine(Path.GetTempPath(), "vt008-" + Guid.NewGuid().ToString("N") + ".rtf");
        File.WriteAllText(file, @"{\rtf1\ansi Dear {\field{\*\fldinst  MERGEFIELD CONTACT:FIRST NAME }{\fldrslt x}},\par"
            + @"{\field{\*\fldinst  MERGEFIELD Items:Qty \\* MERGEFORMAT }{\fldrslt q}} {\field{\*\fldinst  MERGEFIELD items:Price }{\fldrslt p}}\par}");
        return file;
    }

    // The merge and its merge table stay behind the licence check, which no licence server here passes.
    [Fact]
    public void MergeIsRefusedWithoutALicence()
    {
        var records = new DataTable();
        records.Columns.Add("CONTACT:FIRST NAME");
        records.Rows.Add("Ann");
        string template = Template();
        var helper = new MailMergeHelper();
        var refused = Assert.Throws<Exception>(() => helper.PerformMailMerge(template, records));
        Assert.Equal("You must have a valid ValroTix license to use the mail merge functionality.", refused.Message);
        Assert.Throws<Exception>(() => helper.PerformMailMergeWithFormat(template, records, DevExpress.XtraRichEdit.DocumentFormat.Rtf, DevExpress.XtraRichEdit.DocumentFormat.Rtf, null, null));
        Assert.Throws<Exception>(() => helper.CreateMergeTableNoData());
        Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "MailMerge_" + Path.GetFileName(template))));
        File.Delete(template);
    }

    // Child-table fields are "table:field" merge fields: the table is matched without case when listing its
    // fields, with case when asking whether any is used; the format switch is dropped from the field name.
    [Fact]
    public void FindsTheChildTableFieldsOfATemplate()
    {
        string template = Template();
        var helper = new MailMergeHelper();
        Assert.Equal(new List<string> { "Qty", "Price" }, helper.GetChildTableFields(template, "ITEMS"));
        Assert.True(helper.HasChildTableFields(template, new List<string> { "Items" }));
        Assert.False(helper.HasChildTableFields(template, new List<string> { "ITEMS" }));
        File.Delete(template);
    }
}

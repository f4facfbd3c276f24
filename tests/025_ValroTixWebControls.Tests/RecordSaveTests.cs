using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Infragistics.Web.UI.ListControls;
using ValroTix.Core;
using ValroTix.Web.Controls;
using Xunit;

// The edit page's save writes each editor's value into the record through SetFieldValue, and a cascading drop-down
// refills its target, on a database of the test's own: the custom table Projects with a number, a currency and a memo field,
// and one record with a budget.
public class RecordSaveTests : IDisposable
{
    readonly string name = "VT" + Guid.NewGuid().ToString("N").Substring(0, 8);
    readonly string folder;
    readonly ActFramework framework = new ActFramework();

    public RecordSaveTests()
    {
        folder = Path.Combine(Path.GetTempPath(), "vtsave-" + name);
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "Save.pad"), "<ACTDatabase name=\"" + name + "\" host=\"localhost\" location=\"Save.xml\"/>");
        File.WriteAllText(Path.Combine(folder, "Save.xml"), "<ActData><User name=\"Chris\" password=\"secret\" role=\"Administrator\"/>" +
            "<Table name=\"Projects\" parent=\"TBL_CONTACT\"><Field column=\"NAME\" name=\"Name\"/><Field column=\"HOURS\" name=\"Hours\" type=\"Number\"/>" +
            "<Field column=\"BUDGET\" name=\"Budget\" type=\"Currency\"/><Field column=\"NOTES\" name=\"Notes\" type=\"Memo\"/></Table>" +
            "<Record table=\"Projects\" NAME=\"Roof\" BUDGET=\"1200.50\"/></ActData>");
        framework.LogOn(Path.Combine(folder, "Save.pad"), "Chris", "secret");
    }

    public void Dispose()
    {
        framework.LogOff();
        foreach (string dir in new[] { folder, Path.Combine(Path.GetTempPath(), "ActHost", name + "-workgroup") })
            try { Directory.Delete(dir, true); } catch (IOException) { }
    }

    [Fact]
    public void ClearingAnOptionalNumberOrCurrencyFieldStoresNoValue()
    {
        var manager = framework.CustomEntities.GetSubEntityManager<CustomSubEntity>(framework.CustomEntities.GetEntityDescriptor("Projects"));
        CustomSubEntity record = manager.GetCustomEntities().Cast<CustomSubEntity>().Single();
        MethodInfo setFieldValue = typeof(EditRecord).GetMethod("SetFieldValue", BindingFlags.NonPublic | BindingFlags.Instance);
        var page = new EditRecord();
        Action<MutableEntityFieldDescriptor, object> save = (field, value) =>
        {
            try { setFieldValue.Invoke(page, new object[] { record, field, value }); }
            catch (TargetInvocationException x) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(x.InnerException).Throw(); }
        };
        MutableEntityFieldDescriptor hours = manager.GetCustomEntityFieldDescriptors().Single(f => f.ColumnName == "HOURS");
        MutableEntityFieldDescriptor budget = manager.GetCustomEntityFieldDescriptors().Single(f => f.ColumnName == "BUDGET");
        save(hours, "12");
        Assert.Equal(12, hours.GetValue(record));
        Assert.Equal(1200.50m, budget.GetValue(record));
        // An emptied editor reports null.
        save(hours, null);
        save(budget, null);
        Assert.Null(hours.GetValue(record));
        Assert.Null(budget.GetValue(record));
    }

    [Fact]
    public void AnEditedMemoFieldIsStored()
    {
        var manager = framework.CustomEntities.GetSubEntityManager<CustomSubEntity>(framework.CustomEntities.GetEntityDescriptor("Projects"));
        CustomSubEntity record = manager.GetCustomEntities().Cast<CustomSubEntity>().Single();
        MutableEntityFieldDescriptor notes = manager.GetCustomEntityFieldDescriptors().Single(f => f.ColumnName == "NOTES");
        typeof(EditRecord).GetMethod("SetFieldValue", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new EditRecord(), new object[] { record, notes, "Call the roofer" });
        Assert.Equal("Call the roofer", notes.GetValue(record));
    }

    [Fact]
    public void ACascadeToAFieldTheTableDoesNotHaveLeavesItsDropDownAsItIs()
    {
        var manager = framework.CustomEntities.GetSubEntityManager<CustomSubEntity>(framework.CustomEntities.GetEntityDescriptor("Projects"));
        var table = (CustomTable)FormatterServices.GetUninitializedObject(typeof(CustomTable));
        typeof(CustomTable).GetProperty("CustomFields").SetValue(table, manager.GetCustomEntityFieldDescriptors().Cast<MutableEntityFieldDescriptor>().ToList());
        typeof(CustomTable).GetProperty("ExtendedFieldProperties").SetValue(table, new List<ExtendedFieldProperties>());
        var status = new WebDropDown { ID = "Status" };
        status.Items.Add(new DropDownItem("Open"));
        var phase = new WebDropDown { ID = "Phase" };
        phase.Items.Add(new DropDownItem("Design"));
        var page = new EditRecord();
        Action<string, object> set = (field, value) => typeof(EditRecord).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, value);
        set("customTable", table);
        set("dropDowns", new List<WebDropDown> { status, phase });
        set("cascadeSettings", new List<CascadingDropdownSettings> { new CascadingDropdownSettings { SourceFieldAlias = "Status", TargetFieldAlias = "Phase" } });
        typeof(EditRecord).GetMethod("ApplyCascadeSettings", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { status, new DropDownSelectionChangedEventArgs(null, 0) });

        Assert.Equal("Design", phase.Items.Single().Text);
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Act.Framework.CustomEntities;
using Act.UI;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Tests;
using ValroTix.Common;
using ValroTix.Controls;
using ValroTix.Core;
using Xunit;

// Plays the add-on's desktop plug-in as the example does: the host logs on to a copy of the example's database (table
// PROJECT: Roof/Open/1200.50 and Kitchen/Open/4500 linked to Ann Lee, Garden/Closed/300 linked to Bo Chen; SUPPLIER,
// linked to none: Timber Co with a credit of 2500 and Stone Ltd; TASK: Tiles, whose parent is Roof), the table
// manager is set up (with no OLE DB on Mono its custom table comes from the example's ReadTable), the grid for PROJECT
// with the user's columns goes on a form and is handed the records; a timer answers the dialogs it opens.
public class GridTests : IDisposable
{
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    static readonly Type Example = Assembly.Load("ValroTixGrid").GetType("ValroTixGrid");
    readonly string folder = Path.Combine(Path.GetTempPath(), "vtgrid-" + Guid.NewGuid().ToString("N"));
    readonly List<string> messages = new List<string>();
    readonly HashSet<Form> answered = new HashSet<Form>();
    readonly Timer timer = new Timer { Interval = 50 };
    readonly ActApplication app = new ActApplication();
    readonly Form host = new Form();
    readonly ValroTixCustomTableGridView grid;
    Action<Form> answer = f => { };
    string savePath, reply = "Yes";

    public GridTests()
    {
        Directory.CreateDirectory(folder);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
        foreach (string file in new[] { "Projects.pad", "Projects.xml" })
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(folder, file));
        string data = Path.Combine(folder, "Projects.xml"); // SUPPLIER's City here is a drop-down field, and it has no _CSS field
        File.WriteAllText(data, File.ReadAllText(data).Replace("name=\"City\" type=\"Character\"", "name=\"City\" type=\"DropDown\"").Replace("<Field column=\"SUPPLIER_CSS\" name=\"SUPPLIER_CSS\" type=\"Character\"/>", ""));
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != host && answered.Add(f)).ToList()) Answer(f);
        };
        timer.Start();
        app.LogOn(Path.Combine(folder, "Projects.pad"), "Chris", "secret");
        TableManager tables = Launcher.tableManager;
        tables.ActFwk = app.ActFramework;
        try { tables.Initialize(true); } catch (NotImplementedException) { }
        tables.LoadSchema();
        tables.ReloadBaseEntityFields();
        tables.CustomTables.AddRange(app.ActFramework.CustomEntities.GetCustomSubEntities().Select(d => (CustomTable)Example.GetMethod("ReadTable").Invoke(null, new object[] { app.ActFramework, d })));
        foreach (string table in new[] { "PROJECT", "SUPPLIER", "TASK" }) Example.GetMethod("AddTableSettings").Invoke(null, new object[] { tables, table });
        var columns = new GridColumnPreferences();
        foreach (string field in new[] { "Name", "Status", "Budget" }) columns.Columns.Add(new CustomizeColumnsObject(CRecordType.CustomTable, field));
        columns.Columns.Add(new CustomizeColumnsObject(CRecordType.Contact, "Contact"));
        new ColumnSettingsManager("PROJECT", GridLinkType.ListView, "test").SaveConfig(columns);
        grid = new ValroTixCustomTableGridView("PROJECT", GridRecordType.Contact, GridLinkType.ListView) { Dock = DockStyle.Fill };
        host.Controls.Add(grid);
        host.Show();
        Reload();
    }

    public void Dispose()
    {
        timer.Dispose();
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
        try { Directory.Delete(folder, true); } catch { }
    }

    void Reload() { grid.DataSource = (DataTable)Example.GetMethod("Records", Private).Invoke(null, new object[] { app.ActFramework, "PROJECT" }); Application.DoEvents(); }

    void Answer(Form dialog)
    {
        switch (dialog.GetType().Name)
        {
            case "MessageBoxForm":
                messages.Add((string)dialog.GetType().GetField("msgbox_text", Private).GetValue(dialog));
                dialog.Controls.OfType<Button>().First(b => b.Text == reply || b.Text == "OK").PerformClick();
                break;
            case "DialogForm":
                dialog.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ElementAt(1).Text = savePath;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                break;
            default: // the job's own dialog (the wait form and the chart wizard are not modal)
                if (dialog.Modal) dialog.BeginInvoke((Action)(() => { try { answer(dialog); } catch (Exception e) { messages.Add(e.ToString()); dialog.Close(); } }));
                break;
        }
    }

    static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, Private).GetValue(owner);
    GridView View => Field<GridView>(grid, "mainGridView");
    // A user's click: a disabled item cannot be clicked.
    void Click(string item)
    {
        Assert.True(Field<BarItem>(grid, item).Enabled, item + " is disabled");
        Field<BarItem>(grid, item).PerformClick();
        Application.DoEvents();
    }

    // Export is a licence feature the host's lowest tier lacks: the test's own call adds it, then the host sets the grid
    // up again (InitializeGrid stops again at the query folder, after the export buttons).
    void LicenseExport()
    {
        Assert.False(Field<BarItem>(grid, "barButtonItem6").Enabled);
        app.ActFramework.Features.Allow(Act.Framework.Features.FeatureManager.DataExchange_ExportToExcel_ListViewsOnly);
        Assert.Throws<DirectoryNotFoundException>(() => grid.InitializeGrid("PROJECT", GridRecordType.Contact, GridLinkType.ListView));
    }
    string[] Shown(string column) => Enumerable.Range(0, View.DataRowCount).Select(i => Convert.ToString(View.GetDataRow(i)[column])).ToArray();
    CustomSubEntityManager<CustomSubEntity> Manager => app.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(app.ActFramework.CustomEntities.GetEntityDescriptor("PROJECT"));
    // A field of Roof, Garden and Kitchen (ids 1…, 2…, 3…) as the host keeps it.
    string[] Values(string column) => new[] { '1', '2', '3' }.Select(c => Convert.ToString(Manager.GetMutableEntityFieldDescriptors().Single(f => f.ColumnName == column)
        .GetValue(Manager.GetCustomEntitiesByID(new Act.Shared.Collections.SortCriteria[0], new[] { new Guid(new string(c, 8) + "-" + new string(c, 4) + "-" + new string(c, 4) + "-" + new string(c, 4) + "-" + new string(c, 12)) })[0]))).ToArray();

    void Select(params string[] names)
    {
        string[] shown = Shown("NAME");
        ((DataGridView)Field<GridControl>(grid, "gridControl").Controls[0]).ClearSelection();
        foreach (string name in names) View.SelectRow(Array.IndexOf(shown, name));
    }

    [Fact]
    public void ExampleShowsTheTableWithTheUsersColumnsAndOpensARecord()
    {
        Environment.SetEnvironmentVariable("VALROTIXGRID_WAIT", "1");
        string output = Run.Main("ValroTixGrid", Path.Combine(folder, "Projects.pad"));
        Environment.SetEnvironmentVariable("VALROTIXGRID_WAIT", null);
        Assert.Contains("custom tables read: PROJECT (10 fields)", output);
        Assert.Contains("grid rows: 3", output);
        Assert.Contains("grid columns: Name, Status, Budget, Contact, E-mail", output);
        Assert.Contains("dialog EditRecordForm \"Edit Record - PROJECT\"", output);
    }

    [Fact]
    public void FilterStaysOverAReloadAndTheCsvExportHoldsTheRowsShown()
    {
        View.ActiveFilterString = "[STATUS] = 'Open'";
        Reload();
        Assert.Equal(new[] { "Roof", "Kitchen" }, Shown("NAME"));
        LicenseExport();
        savePath = Path.Combine(folder, "projects.csv");
        Click("btnExportToCSV");
        string[] lines = File.ReadAllLines(savePath);
        Assert.Equal(3, lines.Length);
        Assert.Contains("Kitchen", lines[2]);
    }

    [Fact]
    public void ExportsTheGridToAnXlsxFile()
    {
        LicenseExport();
        savePath = Path.Combine(folder, "projects.xlsx");
        Click("barButtonItem6");
        using (var zip = System.IO.Compression.ZipFile.OpenRead(savePath))
            Assert.Contains("Garden", string.Join("", zip.Entries.Select(e => new StreamReader(e.Open()).ReadToEnd())));
    }

    // Each field operation on Roof and Garden: the form's field and value (or second field), Apply, Yes.
    [Fact]
    public void AppendSwapCopyAndReplaceChangeTheSelectedRecords()
    {
        Select("Roof", "Garden");
        Operate("btnAppentField", "Status", "!");
        Assert.Equal(new[] { "Open!", "Closed!", "Open" }, Values("STATUS"));
        Operate("btnSetDefaultValue", "Name", "Status");
        Assert.Equal(new[] { "Open!", "Closed!", "Kitchen" }, Values("NAME"));
        Operate("btnCopyField", "Status", "Name");
        Operate("btnReplaceField", "Status", "Done");
        Assert.Equal(new[] { "Roof", "Garden", "Kitchen" }, Values("NAME"));
        Assert.Equal(new[] { "Done", "Done", "Open" }, Values("STATUS"));
    }

    [Fact]
    public void AFieldOperationAnsweredNoChangesNothing()
    {
        Select("Roof");
        reply = "No";
        Operate("btnReplaceField", "Status", "Done");
        Assert.Equal(new[] { "Open", "Closed", "Open" }, Values("STATUS"));
    }

    void Operate(string button, string field, string value)
    {
        answer = f =>
        {
            Field<DevExpress.XtraEditors.ComboBoxEdit>(f, "cbFieldName").Text = field;
            Field<DevExpress.XtraEditors.ComboBoxEdit>(f, "cbValue").Text = value;
            Field<DevExpress.XtraEditors.SimpleButton>(f, "btnApply").PerformClick();
            f.Close();
        };
        Click(button);
    }

    [Fact]
    public void RelinksTheSelectedRecordToTheContactsChecked()
    {
        Select("Garden");
        answer = f =>
        {
            var list = Field<DevExpress.XtraEditors.CheckedListBoxControl>(f, "lstRecords");
            ((CheckedListBox)list.Controls[0]).SetItemChecked(list.Items.Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>().ToList().FindIndex(i => i.Description == "Ann Lee"), true);
            Field<DevExpress.XtraEditors.SimpleButton>(f, "btnOK").PerformClick();
        };
        Click("btnReassignContacts");
        Assert.Equal(new[] { "Ann Lee" }, Manager.GetCustomEntities().Cast<CustomSubEntity>().Single(r => r.ToString() == "Garden").GetContacts().Cast<object>().Select(c => c.ToString()));
    }

    // Sum (the wizard's second function) of the first numeric field, BUDGET, by STATUS.
    [Fact]
    public void ChartWizardBuildsABarChartOfTheSumOfTheRowsShown()
    {
        Click("barButtonItem13");
        Form wizard = Application.OpenForms.Cast<Form>().Single(f => f.Name == "ChartTypeForm");
        Field<DevExpress.XtraEditors.ComboBoxEdit>(wizard, "pcgcbeXAxies").Text = "STATUS";
        Field<DevExpress.XtraEditors.ComboBoxEdit>(wizard, "cbeGraphFunction").SelectedIndex = 1;
        var next = (Button)Field<DevExpress.XtraWizard.WizardControl>(wizard, "wizardControl").Controls["btnNext"];
        for (int i = 0; i < 5 && !Application.OpenForms.Cast<Form>().Any(f => f.Name == "ChartForm"); i++) { next.PerformClick(); Application.DoEvents(); }
        var chart = Field<DevExpress.XtraCharts.ChartControl>(Application.OpenForms.Cast<Form>().Single(f => f.Name == "ChartForm"), "chartControl");
        Assert.Equal(new[] { "Closed:300", "Open:5700.5" }, chart.Series[0].Points.Cast<DevExpress.XtraCharts.SeriesPoint>().Select(p => p.Argument + ":" + p.Values[0]));
    }

    // KPI settings saved to a file (STATUS, summed BUDGET) are opened on the wizard's open/new page; the user then picks
    // NAME on the KPI page before going on: the pivot page shows the KPI by NAME.
    [Fact]
    public void KpiOpenedFromAFileKeepsTheUsersEditsOnThePivotPage()
    {
        savePath = Path.Combine(folder, "projects.cfgx");
        ValroTix.Controls.Classes.KpiSettingsManager.SaveConfig(new ValroTix.Controls.Classes.KpiSettings { TableName = "PROJECT", KpiFieldName = "STATUS", KpiType = ValroTix.Controls.Classes.KpiType.Simple, SummaryFunction = ValroTix.Controls.Classes.SummaryFunction.Sum, SummaryFieldName = "BUDGET" }, savePath);
        Click("barButtonItem13");
        Form wizard = Application.OpenForms.Cast<Form>().Single(f => f.Name == "ChartTypeForm");
        var next = (Button)Field<DevExpress.XtraWizard.WizardControl>(wizard, "wizardControl").Controls["btnNext"];
        Field<RadioButton>(wizard, "rbKpi").Checked = true;
        next.PerformClick();
        Field<RadioButton>(wizard, "rbOpen").Checked = true;
        next.PerformClick();
        Application.DoEvents();
        Assert.Equal("STATUS", Field<DevExpress.XtraEditors.ComboBoxEdit>(wizard, "pcgcbeCategories").Text);
        Field<DevExpress.XtraEditors.ComboBoxEdit>(wizard, "pcgcbeCategories").Text = "NAME";
        next.PerformClick();
        Application.DoEvents();
        Assert.Equal("NAME", Field<ValroTix.Controls.Controls.ucPivotGrid>(wizard, "pivotGrid1").KpiFieldName);
    }

    // A record of SUPPLIER (a table with no contact, company, group or opportunity links, nor a _CSS field) opened from its grid shows its
    // values; the user changes its name, credit (a currency) and city (a drop-down) and presses OK: the form closes and the
    // host keeps all three.
    // So does a record of TASK (linked to a PROJECT record through its field PROJECT_ID), which keeps its parent.
    [Fact]
    public void SavesARecordChangedInEditRecordForm()
    {
        var grid = new ValroTixCustomTableGridView("SUPPLIER", GridRecordType.Contact, GridLinkType.ListView);
        host.Controls.Add(grid);
        string shown = null;
        DialogResult result = DialogResult.None;
        answer = f =>
        {
            var editors = Field<DevExpress.XtraDataLayout.DataLayoutControl>(f, "dataLayout").Items.OfType<DevExpress.XtraLayout.LayoutControlItem>().ToDictionary(i => (string)i.Tag, i => i.Control as DevExpress.XtraEditors.BaseEdit);
            bool supplier = editors.ContainsKey("CREDIT");
            shown = supplier ? editors["NAME"].EditValue + "/" + editors["CREDIT"].EditValue : ((ucLinkToParent)f.Controls.Find("PROJECT_ID", true)[0]).SelectedParentRecord;
            editors["NAME"].Text += " v2";
            if (supplier) { ((DevExpress.XtraEditors.SpinEdit)editors["CREDIT"]).Value = 2750.5m; editors["CITY"].Text = "Hull"; }
            Field<DevExpress.XtraEditors.SimpleButton>(f, "okButton").PerformClick();
            result = f.DialogResult;
            f.Close();
        };
        grid.TriggerOpenRecord(new Guid("44444444-4444-4444-4444-444444444444"));
        Assert.Equal("Timber Co/2500", shown);
        Assert.Equal(DialogResult.OK, result);
        var suppliers = app.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(app.ActFramework.CustomEntities.GetEntityDescriptor("SUPPLIER"));
        var record = suppliers.GetCustomEntitiesByID(new Act.Shared.Collections.SortCriteria[0], new Guid("44444444-4444-4444-4444-444444444444"))[0];
        Assert.Equal(new object[] { "Timber Co v2", 2750.5m, "Hull" }, new[] { "NAME", "CREDIT", "CITY" }.Select(c => suppliers.GetMutableEntityFieldDescriptor(c).GetValue(record)));

        result = DialogResult.None;
        host.Controls.Add(grid = new ValroTixCustomTableGridView("TASK", GridRecordType.Contact, GridLinkType.ListView));
        grid.TriggerOpenRecord(new Guid("66666666-6666-6666-6666-666666666666"));
        Assert.Equal(DialogResult.OK, result);
        Assert.Equal("11111111-1111-1111-1111-111111111111", shown);
        var tasks = app.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(app.ActFramework.CustomEntities.GetEntityDescriptor("TASK"));
        record = tasks.GetCustomEntitiesByID(new Act.Shared.Collections.SortCriteria[0], new Guid("66666666-6666-6666-6666-666666666666"))[0];
        Assert.Equal(new object[] { "Tiles v2", "11111111-1111-1111-1111-111111111111" }, new[] { "NAME", "PROJECT_ID" }.Select(c => tasks.GetMutableEntityFieldDescriptor(c).GetValue(record)));
    }
}

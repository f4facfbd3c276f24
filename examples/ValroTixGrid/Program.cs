// Example: the add-on's desktop plug-in is not part of the project, so this plays its part for the custom-table grid.
// It logs the host program (the CRM stand-in) on to Projects.pad (a custom table PROJECT of three records linked to
// contacts), sets up the add-on's table manager as the plug-in does (Mono has no OLE DB: the custom table is then read
// by ReadTable below), places a ValroTixCustomTableGridView for the table
// on a form, hands it the table's records (what the add-on's SQL lookup would fetch: each record's ID, its fields and its
// first contact's name and e-mail) and opens EditRecordForm for the first record: its name gets " v2", OK saves it, and
// the record is read back from the host. Message boxes are printed and answered OK. The window stays up
// VALROTIXGRID_WAIT seconds (default: until it is closed).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.UI;
using ValroTix.Common;
using ValroTix.Controls;
using ValroTix.Core;

static class ValroTixGrid
{
    [STAThread]
    static int Main(string[] args)
    {
        string pad = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Projects.pad");
        string table = args.Length > 1 ? args[1] : "PROJECT";
        var app = new ActApplication();
        app.LogOn(pad, args.Length > 2 ? args[2] : "Chris", args.Length > 3 ? args[3] : "secret");
        Console.WriteLine("logged on to " + app.ActFramework.CurrentDatabase + " as " + app.ActFramework.CurrentUser.UserLogOn);
        var answers = AnswerMessages();

        // The plug-in's start: the add-on's table manager over the logged-on database.
        TableManager tables = Launcher.tableManager;
        tables.ActFwk = app.ActFramework;
        try
        {
            tables.Initialize(true);
        }
        catch (Exception e)
        {
            Console.WriteLine("TableManager.Initialize stopped: " + e.GetType().Name + ": " + e.Message);
            tables.LoadSchema();
            tables.ReloadBaseEntityFields();
            tables.CustomTables.AddRange(app.ActFramework.CustomEntities.GetCustomSubEntities().Select(d => ReadTable(app.ActFramework, d)));
        }
        Console.WriteLine("custom tables read: " + string.Join(", ", tables.CustomTables.Select(t => t.Name + " (" + t.CustomFields.Count + " fields)")));
        AddTableSettings(tables, table);

        // The user's columns of the grid (as its Field Names dialog keeps them): the record's name, status and budget,
        // the contact and e-mail of each record.
        var columns = new GridColumnPreferences();
        foreach (string field in new[] { "Name", "Status", "Budget" }) columns.Columns.Add(new CustomizeColumnsObject(CRecordType.CustomTable, field));
        columns.Columns.Add(new CustomizeColumnsObject(CRecordType.Contact, "Contact"));
        columns.Columns.Add(new CustomizeColumnsObject(CRecordType.Contact, "E-mail"));
        new ColumnSettingsManager(table, GridLinkType.ListView, "example").SaveConfig(columns);

        var form = new Form { Text = table + " - ValroTixCustomTableGridView", Width = 900, Height = 420 };
        var grid = new ValroTixCustomTableGridView(table, GridRecordType.Contact, GridLinkType.ListView) { Dock = DockStyle.Fill };
        form.Controls.Add(grid);
        form.Show();
        if (string.IsNullOrEmpty(grid.TableName))
        {
            // The grid did not take the table: it has logged the add-on's own message for it (InitializeGrid).
            Console.WriteLine(ValroTix.Utilities.Message.TableNotFoundMessage + table);
            answers.Dispose();
            return 1;
        }
        grid.DataSource = Records(app.ActFramework, table);
        Console.WriteLine("grid rows: " + grid.DataSource.Rows.Count);
        foreach (DataGridView c in Descendants(grid).OfType<DataGridView>())
            Console.WriteLine("grid columns: " + string.Join(", ", c.Columns.Cast<DataGridViewColumn>().Where(col => col.Visible).Select(col => col.HeaderText)));
        Application.DoEvents();

        Guid first = (Guid)grid.DataSource.Rows[0][0];
        Console.WriteLine("open record " + first);
        try
        {
            grid.TriggerOpenRecord(first);
        }
        catch (Exception e)
        {
            Console.WriteLine("EditRecordForm: " + e.GetType().Name + ": " + e.Message);
            Console.WriteLine(e.StackTrace);
        }
        Console.WriteLine("record read back: NAME = " + Records(app.ActFramework, table).Rows[0]["NAME"]);

        int wait;
        if (int.TryParse(Environment.GetEnvironmentVariable("VALROTIXGRID_WAIT"), out wait))
        {
            var close = new Timer { Interval = Math.Max(1, wait) * 1000 };
            close.Tick += (s, e) => form.Close();
            close.Start();
        }
        Application.Run(form);
        answers.Dispose();
        return 0;
    }

    // The records of the custom table as the add-on's lookup returns them: the record's ID first, then its fields and
    // the fields of its first linked contact.
    static DataTable Records(ActFramework framework, string tableName)
    {
        var table = new DataTable(tableName);
        table.Columns.Add("ID", typeof(Guid));
        CustomEntityDescriptor descriptor = framework.CustomEntities.GetEntityDescriptor(tableName);
        var manager = framework.CustomEntities.GetSubEntityManager<CustomSubEntity>(descriptor);
        var fields = manager.GetMutableEntityFieldDescriptors().Where(f => !f.IsReadOnly).ToList();
        foreach (var field in fields) table.Columns.Add(field.ColumnName, field.PropertyType);
        table.Columns.Add("FULLNAME");
        table.Columns.Add("BUSINESS_EMAIL");
        foreach (CustomSubEntity record in manager.GetCustomEntities())
        {
            var row = table.NewRow();
            row[0] = record.ID;
            foreach (var field in fields) row[field.ColumnName] = field.GetValue(record) ?? DBNull.Value;
            ContactList contacts = record.GetContacts();
            if (contacts.Count > 0)
            {
                row["FULLNAME"] = contacts[0].FullName;
                row["BUSINESS_EMAIL"] = contacts[0].EmailAddress;
            }
            table.Rows.Add(row);
        }
        return table;
    }

    // Mono has no OLE DB, so CustomTable's constructor stops at its key-column query (SELECT TOP 1 Person_ID ...). The
    // table is made as the constructor makes it, with 014's own ReloadFields (fields and field properties read from the
    // host); only that query is left unrun, so the table's key column stays unknown.
    // The table's settings, when the add-on has none saved: one default layout.
    public static void AddTableSettings(TableManager tables, string table)
    {
        if (tables.Schema.GetSchemaSettingsByTableName(table) != null) return;
        var settings = new TableSchemaSettings { TableName = table, DisplayName = table + "s" };
        settings.Layouts.Add(new CustomTableLayout { Name = "Main", IsDefault = true });
        // TASK hangs under PROJECT: its PROJECT_ID field holds the parent record's ID (the link 025's parent-table page saves).
        if (table == "TASK") settings.ParentTables.Add(new ParentTableLinkSettings("PROJECT", "PROJECT_ID"));
        tables.Schema.TableSchemaSettings.Add(settings);
    }

    public static CustomTable ReadTable(ActFramework framework, CustomEntityDescriptor descriptor)
    {
        var table = (CustomTable)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(CustomTable));
        var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
        typeof(CustomTable).GetField("actFramework", flags).SetValue(table, framework);
        typeof(CustomTable).GetField("customEntityManager", flags).SetValue(table, framework.CustomEntities.GetSubEntityManager<CustomSubEntity>(descriptor));
        typeof(CustomTable).GetProperty("Table").SetValue(table, descriptor);
        try { table.ReloadFields(); }
        catch (NotImplementedException) { }
        return table;
    }

    static IEnumerable<Control> Descendants(Control control)
    {
        foreach (Control child in control.Controls)
        {
            yield return child;
            foreach (Control inner in Descendants(child)) yield return inner;
        }
    }

    // Prints each message box (or other dialog) that opens and answers it OK. In the record form the user adds " v2"
    // to the record's name and presses OK; a form still open after that (the record was not saved) is cancelled.
    static Timer AnswerMessages()
    {
        var timer = new Timer { Interval = 200 };
        var seen = new HashSet<Form>();
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && seen.Add(f)).ToArray())
            {
                if (f is EditRecordForm)
                {
                    Control name = Descendants(f).First(c => c.Name == "NAME");
                    Console.WriteLine("dialog EditRecordForm \"" + f.Text + "\": NAME " + name.Text + " -> " + name.Text + " v2, OK");
                    name.Text += " v2";
                    f.BeginInvoke((Action)(() =>
                    {
                        ((Button)Descendants(f).First(c => c.Name == "okButton")).PerformClick();
                        if (f.Visible && f.DialogResult != DialogResult.OK)
                        {
                            Console.WriteLine("the record form stays open (not saved): Cancel");
                            f.DialogResult = DialogResult.Cancel;
                        }
                    }));
                    continue;
                }
                object text = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(f);
                Console.WriteLine("dialog " + (text != null ? "message" : f.GetType().Name) + " \"" + f.Text + "\"" + (text != null ? ": " + text.ToString().Split('\n')[0] : "") + " -> OK");
                f.DialogResult = DialogResult.OK;
            }
        };
        timer.Start();
        return timer;
    }
}

using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ValroTix.Core;

namespace ValroTix.Controls
{
    /// <summary>
    /// The retention report of a table: of the records the grid shows, how many were created in each month (by the
    /// record's create date column) and how many of the records shown that is.
    /// </summary>
    public class RetentionReportForm : XtraForm
    {
        readonly TableManager tableManager;
        readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, Name = "grid" };

        public RetentionReportForm(TableManager tableManager)
        {
            this.tableManager = tableManager;
            Name = "RetentionReportForm";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 320);
            Controls.Add(grid);
        }

        public string TableName { get; set; }
        /// <summary>The rows of the grid (DataRows), as filtered and sorted there.</summary>
        public IList DataSource { get; set; }
        /// <summary>The report: one row per month (yyyy-MM) with the records created in it and their share.</summary>
        public DataTable Report { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            TableSchemaSettings settings = tableManager == null || tableManager.Schema == null ? null : tableManager.Schema.GetSchemaSettingsByTableName(TableName);
            Text = "Retention Report - " + (settings == null ? TableName : settings.DisplayName);
            Report = new DataTable();
            Report.Columns.Add("Month");
            Report.Columns.Add("Records", typeof(int));
            Report.Columns.Add("Share", typeof(string));
            var rows = (DataSource ?? new object[0]).OfType<DataRow>().ToList();
            var dates = rows.Select(r => r.Table.Columns.Contains("CREATEDATE") && r["CREATEDATE"] is DateTime ? (DateTime?)r["CREATEDATE"] : null).ToList();
            foreach (var month in dates.Where(d => d.HasValue).GroupBy(d => d.Value.ToString("yyyy-MM")).OrderBy(g => g.Key))
                Report.Rows.Add(month.Key, month.Count(), (100.0 * month.Count() / rows.Count).ToString("0.#") + " %");
            int undated = dates.Count(d => !d.HasValue);
            if (undated > 0) Report.Rows.Add("", undated, (100.0 * undated / rows.Count).ToString("0.#") + " %");
            grid.DataSource = Report;
        }
    }
}

using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.PivotGrid;
using DevExpress.XtraEditors;
using DevExpress.XtraPivotGrid;
using ValroTix.Controls.Classes;
using ValroTix.Lang;

namespace ValroTix.Controls.Controls
{
    /// <summary>
    /// The KPI page of the chart wizard: a pivot table of the grid's rows by the KPI field (rows) and, for a complex
    /// KPI, the column field (columns); each cell the summary of the summary field. Save keeps the KPI's settings
    /// (and its rows) as a .cfgx JSON file (KpiSettingsManager) that the wizard can open again.
    /// </summary>
    public class ucPivotGrid : XtraUserControl
    {
        readonly PivotGridControl pivotGridControl = new PivotGridControl { Dock = DockStyle.Fill, Name = "pivotGridControl" };
        readonly SimpleButton btnSave = new SimpleButton { Dock = DockStyle.Bottom, Name = "btnSave" };

        public ucPivotGrid()
        {
            btnSave.Text = Strings.CAPTION_SAVE;
            btnSave.Click += (s, e) => Save();
            Controls.Add(pivotGridControl);
            Controls.Add(btnSave);
        }

        public string TableName { get; set; }
        public string KpiFieldName { get; set; }
        public string ColumnFieldName { get; set; }
        public string SummaryFieldName { get; set; }
        public KpiType KpiType { get; set; }
        public SummaryFunction SummaryFunction { get; set; }
        /// <summary>The rows summed up (the grid's DataRows).</summary>
        public object DataSource { get; set; }

        public void RefreshData()
        {
            pivotGridControl.Fields.Clear();
            pivotGridControl.Fields.Add(new PivotGridField(KpiFieldName, PivotArea.RowArea) { Caption = KpiFieldName });
            if (KpiType == KpiType.Complex && !string.IsNullOrEmpty(ColumnFieldName))
                pivotGridControl.Fields.Add(new PivotGridField(ColumnFieldName, PivotArea.ColumnArea) { Caption = ColumnFieldName });
            pivotGridControl.Fields.Add(new PivotGridField(SummaryFieldName, PivotArea.DataArea) { Caption = SummaryFunction + " " + SummaryFieldName, SummaryType = (PivotSummaryType)Enum.Parse(typeof(PivotSummaryType), SummaryFunction.ToString()) });
            pivotGridControl.DataSource = DataSource;
        }

        /// <summary>Asks where to keep the KPI's settings (in the user's KPI Settings folder) and writes them.</summary>
        void Save()
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                string directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Strings.ChartTypeForm_wizardControl_SelectedPageChanging_KPI_Settings);
                if (!Directory.Exists(directory)) Directory.CreateDirectory(directory);
                dialog.InitialDirectory = directory;
                dialog.Filter = Strings.PopulationTemplates_tsbtnSavegrid_Click_Configuration_files__cfgx___cfgx;
                dialog.FileName = TableName + " " + KpiFieldName + ".cfgx";
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                KpiSettings settings = new KpiSettings
                {
                    FileName = dialog.FileName, TableName = TableName, KpiType = KpiType, SummaryFunction = SummaryFunction,
                    KpiFieldName = KpiFieldName, ColumnFieldName = ColumnFieldName, SummaryFieldName = SummaryFieldName, DataSource = Rows()
                };
                KpiSettingsManager.SaveConfig(settings, dialog.FileName);
            }
        }

        // The rows as a table of their values.
        DataTable Rows()
        {
            var rows = (DataSource as IEnumerable ?? new object[0]).OfType<DataRow>().ToList();
            if (rows.Count == 0) return null;
            DataTable table = rows[0].Table.Clone();
            foreach (DataRow row in rows) table.ImportRow(row);
            return table;
        }
    }
}

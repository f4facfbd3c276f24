using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Views.Grid;

namespace ValroTix.Controls.Forms
{
    /// <summary>
    /// The chart the chart wizard builds from a grid: the rows the grid shows (its filter applied) are grouped by the
    /// argument field; each group gives a point: its row count, or the sum or average of the value field.
    /// </summary>
    public class ChartForm : RibbonForm
    {
        readonly ChartControl chartControl = new ChartControl { Dock = DockStyle.Fill, Name = "chartControl" };

        public ChartForm()
        {
            Name = "ChartForm";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(640, 420);
            Controls.Add(chartControl);
            LegendPosition = LegendPosition.Right;
        }

        public string TableName { get; set; }
        public List<string> FieldNames { get; set; }
        public List<string> NumericFieldNames { get; set; }
        public GridView Grid { get; set; }
        /// <summary>Whether the settings below were chosen in the wizard (rather than in a designer).</summary>
        public bool UseQuickSettings { get; set; }
        public string ArgumentDataMember { get; set; }
        public ValueFunction ValueFunction { get; set; }
        public string ValueField { get; set; }
        public ViewType ViewType { get; set; }
        public LegendPosition LegendPosition { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Text = TableName;
            string valueName = ValueFunction == ValueFunction.Count ? ValueFunction.ToString() : ValueFunction + " " + ValueField;
            Series series = new Series(valueName, ViewType);
            List<DataRow> rows = Grid.DataController.GetAllFilteredAndSortedRows().OfType<DataRow>().ToList();
            foreach (var group in rows.GroupBy(r => Convert.ToString(Read(r, ArgumentDataMember))).OrderBy(g => g.Key))
                series.Points.Add(new SeriesPoint(group.Key, Summarise(group.ToList())));
            chartControl.Series.Add(series);
            switch (LegendPosition)
            {
                case LegendPosition.Left: chartControl.Legend.AlignmentHorizontal = LegendAlignmentHorizontal.LeftOutside; break;
                case LegendPosition.Top: chartControl.Legend.AlignmentHorizontal = LegendAlignmentHorizontal.Center; chartControl.Legend.AlignmentVertical = LegendAlignmentVertical.TopOutside; break;
                case LegendPosition.Bottom: chartControl.Legend.AlignmentHorizontal = LegendAlignmentHorizontal.Center; chartControl.Legend.AlignmentVertical = LegendAlignmentVertical.BottomOutside; break;
                default: chartControl.Legend.AlignmentHorizontal = LegendAlignmentHorizontal.RightOutside; break;
            }
        }

        double Summarise(List<DataRow> rows)
        {
            if (ValueFunction == ValueFunction.Count) return rows.Count;
            List<double> values = new List<double>();
            foreach (DataRow row in rows)
            {
                double value;
                if (double.TryParse(Convert.ToString(Read(row, ValueField)), out value)) values.Add(value);
            }
            if (values.Count == 0) return 0;
            return ValueFunction == ValueFunction.Sum ? values.Sum() : values.Average();
        }

        static object Read(DataRow row, string field)
        {
            return !string.IsNullOrEmpty(field) && row.Table.Columns.Contains(field) ? row[field] : null;
        }
    }
}

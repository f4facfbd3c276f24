/*
 * Defines a user control whose designer code sets its size and font scaling and wires Load to a
 * handler with an empty body.
 */
using DevExpress.Charts.Model;
using DevExpress.Data;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPivotGrid;
using PivotField = DevExpress.XtraPivotGrid.PivotGridField;

using System;
using System.Windows.Forms;

using Act.Framework.Reflections;

using ValroTix.Core;

namespace ValroTix.Controls.Controls
{
    public partial class ucChartView : DevExpress.XtraEditors.XtraUserControl
    {
        public ucChartView()
        {
            // Builds the layout and attaches the Load handler.
            InitializeComponent();
        }

        private void ucChartView_Load(object sender, EventArgs e)
        {
        }
    }
}

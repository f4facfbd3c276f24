// Stand-in for DevExpress.XtraGrid.GridFormatRule: a conditional formatting rule of a column.
using DevExpress.XtraGrid.Columns;
namespace DevExpress.XtraGrid {
	public class GridFormatRule {
		public GridColumn Column { get; set; }
	}
}

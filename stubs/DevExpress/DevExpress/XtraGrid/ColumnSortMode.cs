// Stand-in for DevExpress.XtraGrid.ColumnSortMode: whether a column sorts by its values or its display texts.
namespace DevExpress.XtraGrid {
	public enum ColumnSortMode { Default, Value, DisplayText }
}

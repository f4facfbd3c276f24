// Stand-in for DevExpress.XtraGrid.ColumnFilterMode: whether a column filters by its values or its display texts.
namespace DevExpress.XtraGrid.Columns {
	public enum ColumnFilterMode { Value, DisplayText }
}

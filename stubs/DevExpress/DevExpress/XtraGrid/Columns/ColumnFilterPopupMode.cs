// Stand-in for DevExpress.XtraGrid.Columns.ColumnFilterPopupMode: the kind of filter list a column header opens.
namespace DevExpress.XtraGrid.Columns {
	public enum ColumnFilterPopupMode { Default, Classic, Excel }
}

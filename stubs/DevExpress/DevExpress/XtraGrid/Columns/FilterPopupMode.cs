// Stand-in for DevExpress.XtraGrid.Columns.FilterPopupMode: the kind of filter list of one column.
namespace DevExpress.XtraGrid.Columns {
	public enum FilterPopupMode { Default, List, CheckedList, Date, DateSmart, DateAlt, Excel }
}

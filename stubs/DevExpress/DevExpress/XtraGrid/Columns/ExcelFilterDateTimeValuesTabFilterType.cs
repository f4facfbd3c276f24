// Stand-in for DevExpress.XtraGrid.Columns.ExcelFilterDateTimeValuesTabFilterType: how an Excel-style filter lists dates.
namespace DevExpress.XtraGrid.Columns {
	public enum ExcelFilterDateTimeValuesTabFilterType { Default, List, Tree }
}

// Stand-in for DevExpress.XtraGrid.Columns.OptionsColumnFilter: how a column's filter list looks.
using DevExpress.Utils;
namespace DevExpress.XtraGrid.Columns {
	public class OptionsColumnFilter {
		public bool ShowEmptyDateFilter { get; set; }
		public FilterPopupMode FilterPopupMode { get; set; }
		public ExcelFilterDateTimeValuesTabFilterType PopupExcelFilterDateTimeValuesTabFilterType { get; set; }
		public DefaultBoolean ImmediateUpdatePopupDateFilterOnCheck { get; set; }
	}
}

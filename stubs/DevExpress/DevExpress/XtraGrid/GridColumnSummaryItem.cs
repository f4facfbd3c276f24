// Stand-in for DevExpress.XtraGrid.GridColumnSummaryItem: a summary of a column (its field, kind and format).
using DevExpress.Data;
namespace DevExpress.XtraGrid {
	public class GridColumnSummaryItem {
		public string FieldName { get; set; }
		public string DisplayFormat { get; set; }
		public SummaryItemType SummaryType { get; set; }
	}
}

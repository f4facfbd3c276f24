// Stand-in for DevExpress.XtraGrid.Columns.GridColumnSummaryItemCollection: a column's summaries.
using System.Collections.ObjectModel;
namespace DevExpress.XtraGrid.Columns {
	public class GridColumnSummaryItemCollection : Collection<GridColumnSummaryItem> {
	}
}

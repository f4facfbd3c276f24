// Stand-in for DevExpress.Data.PivotGrid.PivotSummaryType: how a pivot grid's data field summarises its values.
namespace DevExpress.Data.PivotGrid {
	public enum PivotSummaryType { Count, Sum, Min, Max, Average }
}

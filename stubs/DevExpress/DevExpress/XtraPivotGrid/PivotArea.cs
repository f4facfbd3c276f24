// Stand-in for DevExpress.XtraPivotGrid.PivotArea: where a pivot grid field stands: rows, columns, data or filter.
namespace DevExpress.XtraPivotGrid {
	public enum PivotArea { RowArea, ColumnArea, FilterArea, DataArea }
}

// Stand-in for DevExpress.XtraPivotGrid.PivotGridField: a field of a pivot grid: the data field it reads, its caption,
// its area and (in the data area) how it summarises.
using DevExpress.Data.PivotGrid;
namespace DevExpress.XtraPivotGrid {
	public class PivotGridField {
		public PivotGridField() { }
		public PivotGridField(string fieldName, PivotArea area) { FieldName = fieldName; Area = area; }
		public string FieldName { get; set; }
		public string Caption { get; set; }
		public string Name { get; set; }
		public PivotArea Area { get; set; }
		public int AreaIndex { get; set; }
		public PivotSummaryType SummaryType { get; set; }
		public bool Visible { get; set; } = true;
	}
}

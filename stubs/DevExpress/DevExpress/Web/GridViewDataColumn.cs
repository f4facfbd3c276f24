// Stand-in for DevExpress.Web.GridViewDataColumn: a grid column bound to a field of the rows (or filled by the grid's
// CustomUnboundColumnData when unbound), shown through its editor's display format; it may be read only, sorted or
// grouped on.
using DevExpress.Data;
namespace DevExpress.Web {
	public class GridViewDataColumn : GridViewColumn {
		EditPropertiesBase properties;
		public GridViewDataColumn() { }
		public GridViewDataColumn(string fieldName) : this(fieldName, fieldName) { }
		public GridViewDataColumn(string fieldName, string caption) { FieldName = fieldName; Caption = caption; }
		public string FieldName { get; set; }
		public UnboundColumnType UnboundType { get; set; }
		public bool ReadOnly { get; set; }
		public int GroupIndex { get; set; } = -1;
		public ColumnSortOrder SortOrder { get; set; }
		public GridViewDataColumnHeaderFilterSettings SettingsHeaderFilter { get; } = new GridViewDataColumnHeaderFilterSettings();
		public EditPropertiesBase PropertiesEdit { get { return properties ?? (properties = CreateEditProperties()); } }
		protected virtual EditPropertiesBase CreateEditProperties() { return new EditPropertiesBase(); }
		public void UnGroup() { GroupIndex = -1; }
		public void SortAscending() { SortOrder = ColumnSortOrder.Ascending; }
		public void SortDescending() { SortOrder = ColumnSortOrder.Descending; }
	}
}

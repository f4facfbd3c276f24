// Stand-in for DevExpress.XtraGrid.Columns.GridColumnCollection: a view's columns in order; a name finds a column by
// its field name, else by its own name.
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.XtraGrid.Views.Base;
namespace DevExpress.XtraGrid.Columns {
	public class GridColumnCollection : Collection<GridColumn> {
		readonly ColumnView view;
		internal GridColumnCollection(ColumnView view) { this.view = view; }
		public GridColumn this[string name] {
			get { return this.FirstOrDefault(c => c.FieldName == name) ?? this.FirstOrDefault(c => c.Name == name); }
		}
		/// <summary>Adds the column and returns its index.</summary>
		public new int Add(GridColumn column) {
			base.Add(column);
			return Count - 1;
		}
		public void AddRange(GridColumn[] columns) { foreach (GridColumn column in columns) Add(column); }
		protected override void InsertItem(int index, GridColumn item) {
			item.View = view;
			base.InsertItem(index, item);
		}
	}
}

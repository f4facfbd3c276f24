// Stand-in for DevExpress.XtraGrid.Columns.GridColumnCollection: a view's columns in order.
using System.Collections.ObjectModel;
using DevExpress.XtraGrid.Views.Base;
namespace DevExpress.XtraGrid.Columns {
	public class GridColumnCollection : Collection<GridColumn> {
		readonly ColumnView view;
		internal GridColumnCollection(ColumnView view) { this.view = view; }
		protected override void InsertItem(int index, GridColumn item) {
			item.View = view;
			base.InsertItem(index, item);
		}
	}
}

// Stand-in for DevExpress.XtraGrid.Views.Grid.FilterPopupDateEventArgs and its handler: a column's date filter list is about to open.
using System;
using DevExpress.XtraGrid.Columns;
namespace DevExpress.XtraGrid.Views.Grid {
	public delegate void FilterPopupDateEventHandler(object sender, FilterPopupDateEventArgs e);
	public class FilterPopupDateEventArgs : EventArgs {
		public FilterPopupDateEventArgs(GridColumn column) { Column = column; }
		public GridColumn Column { get; private set; }
	}
}

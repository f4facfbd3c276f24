// Stand-in for DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs and its handler: the value of an unbound column's cell.
using System;
using DevExpress.XtraGrid.Columns;
namespace DevExpress.XtraGrid.Views.Base {
	public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);
	public class CustomColumnDataEventArgs : EventArgs {
		public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex) { Column = column; ListSourceRowIndex = listSourceRowIndex; }
		public GridColumn Column { get; private set; }
		public int ListSourceRowIndex { get; private set; }
		public object Value { get; set; }
	}
}

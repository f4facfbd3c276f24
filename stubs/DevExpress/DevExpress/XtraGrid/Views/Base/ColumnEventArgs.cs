// Stand-in for DevExpress.XtraGrid.Views.Base.ColumnEventArgs and its handler: something happened to a column.
using System;
using DevExpress.XtraGrid.Columns;
namespace DevExpress.XtraGrid.Views.Base {
	public delegate void ColumnEventHandler(object sender, ColumnEventArgs e);
	public class ColumnEventArgs : EventArgs {
		public ColumnEventArgs(GridColumn column) { Column = column; }
		public GridColumn Column { get; private set; }
	}
}

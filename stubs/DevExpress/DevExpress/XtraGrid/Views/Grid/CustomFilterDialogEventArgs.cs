// Stand-in for DevExpress.XtraGrid.Views.Grid.CustomFilterDialogEventArgs and its handler: a column's custom filter dialog is about to open.
using System;
using DevExpress.XtraGrid.Columns;
namespace DevExpress.XtraGrid.Views.Grid {
	public delegate void CustomFilterDialogEventHandler(object sender, CustomFilterDialogEventArgs e);
	public class CustomFilterDialogEventArgs : EventArgs {
		public CustomFilterDialogEventArgs(GridColumn column) { Column = column; }
		public GridColumn Column { get; private set; }
		public bool Handled { get; set; }
	}
}

// Stand-in for DevExpress.XtraGrid.Views.Grid.RowHeightEventArgs and its handler: the height of a row.
using System;
namespace DevExpress.XtraGrid.Views.Grid {
	public delegate void RowHeightEventHandler(object sender, RowHeightEventArgs e);
	public class RowHeightEventArgs : EventArgs {
		public RowHeightEventArgs(int rowHandle, int rowHeight) { RowHandle = rowHandle; RowHeight = rowHeight; }
		public int RowHandle { get; private set; }
		public int RowHeight { get; set; }
	}
}

// Stand-in for DevExpress.XtraGrid.Views.Base.RowEventArgs and its handler: something happened to a row.
using System;
namespace DevExpress.XtraGrid.Views.Base {
	public delegate void RowEventHandler(object sender, RowEventArgs e);
	public class RowEventArgs : EventArgs {
		public RowEventArgs(int rowHandle) { RowHandle = rowHandle; }
		public int RowHandle { get; private set; }
	}
}

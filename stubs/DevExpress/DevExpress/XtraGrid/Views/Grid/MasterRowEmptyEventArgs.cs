// Stand-in for DevExpress.XtraGrid.Views.Grid.MasterRowEmptyEventArgs and its handler: whether a master row has detail rows.
using System;
namespace DevExpress.XtraGrid.Views.Grid {
	public delegate void MasterRowEmptyEventHandler(object sender, MasterRowEmptyEventArgs e);
	public class MasterRowEmptyEventArgs : EventArgs {
		public MasterRowEmptyEventArgs(int rowHandle, int relationIndex) { RowHandle = rowHandle; RelationIndex = relationIndex; }
		public int RowHandle { get; private set; }
		public int RelationIndex { get; private set; }
		public bool IsEmpty { get; set; }
	}
}

// Stand-in for DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationCountEventArgs and its handler: how many relations a master row has.
using System;
namespace DevExpress.XtraGrid.Views.Grid {
	public delegate void MasterRowGetRelationCountEventHandler(object sender, MasterRowGetRelationCountEventArgs e);
	public class MasterRowGetRelationCountEventArgs : EventArgs {
		public MasterRowGetRelationCountEventArgs(int rowHandle) { RowHandle = rowHandle; }
		public int RowHandle { get; private set; }
		public int RelationCount { get; set; }
	}
}

// Stand-in for DevExpress.XtraGrid.Views.Grid.MasterRowGetChildListEventArgs and its handler: the detail rows of a master row.
using System;
using System.Collections;
namespace DevExpress.XtraGrid.Views.Grid {
	public delegate void MasterRowGetChildListEventHandler(object sender, MasterRowGetChildListEventArgs e);
	public class MasterRowGetChildListEventArgs : EventArgs {
		public MasterRowGetChildListEventArgs(int rowHandle, int relationIndex) { RowHandle = rowHandle; RelationIndex = relationIndex; }
		public int RowHandle { get; private set; }
		public int RelationIndex { get; private set; }
		public IList ChildList { get; set; }
	}
}

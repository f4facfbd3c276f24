// Stand-in for DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationNameEventArgs and its handler: the name of a master row's relation.
using System;
namespace DevExpress.XtraGrid.Views.Grid {
	public delegate void MasterRowGetRelationNameEventHandler(object sender, MasterRowGetRelationNameEventArgs e);
	public class MasterRowGetRelationNameEventArgs : EventArgs {
		public MasterRowGetRelationNameEventArgs(int rowHandle, int relationIndex) { RowHandle = rowHandle; RelationIndex = relationIndex; }
		public int RowHandle { get; private set; }
		public int RelationIndex { get; private set; }
		public string RelationName { get; set; }
	}
}

// Stand-in for DevExpress.XtraGrid.GridLevelNode: a detail level of a grid (a relation name and the view that shows it),
// with the levels below it.
using DevExpress.XtraGrid.Views.Base;
namespace DevExpress.XtraGrid {
	public class GridLevelNode {
		public GridLevelNode() { Nodes = new GridLevelNodeCollection(); }
		public BaseView LevelTemplate { get; set; }
		public string RelationName { get; set; }
		public GridLevelNodeCollection Nodes { get; private set; }
	}
}

// Stand-in for DevExpress.XtraGrid.GridLevelNodeCollection: the detail levels under a level.
using System.Collections.ObjectModel;
using DevExpress.XtraGrid.Views.Base;
namespace DevExpress.XtraGrid {
	public class GridLevelNodeCollection : Collection<GridLevelNode> {
		public void AddRange(GridLevelNode[] nodes) { foreach (GridLevelNode node in nodes) Add(node); }
		public GridLevelNode Add(string relationName, BaseView template) {
			GridLevelNode node = new GridLevelNode { RelationName = relationName, LevelTemplate = template };
			Add(node);
			return node;
		}
	}
}

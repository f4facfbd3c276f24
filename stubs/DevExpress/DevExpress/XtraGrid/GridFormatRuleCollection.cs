// Stand-in for DevExpress.XtraGrid.GridFormatRuleCollection: a grid view's conditional formatting rules.
using System.Collections.ObjectModel;
namespace DevExpress.XtraGrid {
	public class GridFormatRuleCollection : Collection<GridFormatRule> {
	}
}

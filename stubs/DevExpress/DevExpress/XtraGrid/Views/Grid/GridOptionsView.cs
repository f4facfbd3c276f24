// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsView: what a grid view shows around its rows: the group panel and the row indicator.
using DevExpress.XtraGrid.Views.Base;
namespace DevExpress.XtraGrid.Views.Grid {
	public class GridOptionsView : ColumnViewOptionsView {
		public GridOptionsView() {
			ShowGroupPanel = true;
			ShowIndicator = true;
		}
		public bool ShowGroupPanel { get; set; }
		public bool ShowIndicator { get; set; }
	}
}

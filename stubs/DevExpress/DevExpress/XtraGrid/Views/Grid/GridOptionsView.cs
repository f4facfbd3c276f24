// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsView: what a grid view shows around its rows: the group panel,
// the row indicator, grid lines, the footer; whether rows grow to their text.
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
namespace DevExpress.XtraGrid.Views.Grid {
	public class GridOptionsView : ColumnViewOptionsView {
		public GridOptionsView() {
			ShowGroupPanel = true;
			ShowIndicator = true;
			ColumnAutoWidth = true;
		}
		public bool ShowGroupPanel { get; set; }
		public bool ShowIndicator { get; set; }
		public bool ShowFooter { get; set; }
		public bool ColumnAutoWidth { get; set; }
		public bool RowAutoHeight { get; set; }
		public GroupDrawMode GroupDrawMode { get; set; }
		public GroupFooterShowMode GroupFooterShowMode { get; set; }
		public DefaultBoolean ShowHorizontalLines { get; set; }
		public DefaultBoolean ShowVerticalLines { get; set; }
	}
}

// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsMenu: whether a grid view's column headers have a menu.
using DevExpress.Utils.Controls;
namespace DevExpress.XtraGrid.Views.Grid {
	public class GridOptionsMenu : BaseOptions {
		public GridOptionsMenu() { EnableColumnMenu = true; }
		public bool EnableColumnMenu { get; set; }
		public bool ShowConditionalFormattingItem { get; set; }
	}
}

// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsCustomization: what a user may change of a grid view.
using DevExpress.Utils.Controls;
namespace DevExpress.XtraGrid.Views.Grid {
	public class GridOptionsCustomization : BaseOptions {
		public bool AllowQuickHideColumns { get; set; } = true;
	}
}

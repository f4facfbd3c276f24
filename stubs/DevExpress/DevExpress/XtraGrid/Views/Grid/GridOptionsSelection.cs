// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsSelection: whether several rows can be selected.
using DevExpress.Utils.Controls;
namespace DevExpress.XtraGrid.Views.Grid {
	public class GridOptionsSelection : BaseOptions {
		public bool MultiSelect { get; set; }
		public bool EnableAppearanceFocusedCell { get; set; } = true;
	}
}

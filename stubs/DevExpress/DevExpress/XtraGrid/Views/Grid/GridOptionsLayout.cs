// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsLayout: what a saved layout of a grid view holds.
using DevExpress.Utils.Controls;
namespace DevExpress.XtraGrid.Views.Grid {
	public class GridOptionsLayout : BaseOptions {
		public bool StoreAllOptions { get; set; }
	}
}

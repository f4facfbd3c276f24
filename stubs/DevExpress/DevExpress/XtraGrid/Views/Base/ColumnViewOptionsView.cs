// Stand-in for DevExpress.XtraGrid.Views.Base.ColumnViewOptionsView: what a view shows around its rows (the filter panel).
using DevExpress.Utils.Controls;
namespace DevExpress.XtraGrid.Views.Base {
	public class ColumnViewOptionsView : BaseOptions {
		public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
	}
}

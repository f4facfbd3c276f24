// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsFilter: how a grid view's filters are edited.
using DevExpress.Utils.Controls;
using DevExpress.XtraGrid.Columns;
namespace DevExpress.XtraGrid.Views.Grid {
	public class GridOptionsFilter : BaseOptions {
		public ColumnFilterPopupMode ColumnFilterPopupMode { get; set; }
		public DevExpress.XtraEditors.FilterEditorViewMode DefaultFilterEditorView { get; set; }
		public bool UseNewCustomFilterDialog { get; set; }
	}
}

// Stand-in for DevExpress.XtraGrid.Views.Grid.GridView: the table view of a grid control: rows and columns, one selected row (the current one), and the row indicator.
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
namespace DevExpress.XtraGrid.Views.Grid {
	public class GridView : ColumnView {
		public GridView() {
			OptionsView = new GridOptionsView();
			OptionsMenu = new GridOptionsMenu();
		}
		public GridOptionsView OptionsView { get; private set; }
		public GridOptionsMenu OptionsMenu { get; private set; }
		public int SelectedRowsCount { get { return GridControl == null ? 0 : GridControl.Grid.SelectedRows.Count; } }
		public int[] GetSelectedRows() {
			if (GridControl == null) return new int[0];
			return GridControl.Grid.SelectedRows.Cast<DataGridViewRow>().Select(row => row.Index).OrderBy(index => index).ToArray();
		}
		internal override void Bind() {
			GridControl.Grid.RowHeadersVisible = OptionsView.ShowIndicator;
			base.Bind();
		}
	}
}

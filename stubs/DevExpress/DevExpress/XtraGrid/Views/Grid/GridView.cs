// Stand-in for DevExpress.XtraGrid.Views.Grid.GridView: the table view of a grid control: rows and columns, the
// selected rows (one unless MultiSelect), the focused (current) row, the row indicator, the find panel; hit tests,
// popup menu and mouse events of its rows. Grouping, footers and master-detail rows are kept as settings only.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
namespace DevExpress.XtraGrid.Views.Grid {
	public class GridView : ColumnView {
		public GridView() {
			OptionsView = new GridOptionsView();
			OptionsMenu = new GridOptionsMenu();
			OptionsSelection = new GridOptionsSelection();
			OptionsCustomization = new GridOptionsCustomization();
			OptionsFilter = new GridOptionsFilter();
			OptionsLayout = new GridOptionsLayout();
			OptionsPrint = new GridOptionsPrint();
			FormatRules = new GridFormatRuleCollection();
		}
		public GridView(GridControl grid) : this() { GridControl = grid; }
		public GridOptionsView OptionsView { get; private set; }
		public GridOptionsMenu OptionsMenu { get; private set; }
		public GridOptionsSelection OptionsSelection { get; private set; }
		public GridOptionsCustomization OptionsCustomization { get; private set; }
		public GridOptionsFilter OptionsFilter { get; private set; }
		public GridOptionsLayout OptionsLayout { get; private set; }
		public GridOptionsPrint OptionsPrint { get; private set; }
		public GridFormatRuleCollection FormatRules { get; private set; }
		public event PopupMenuShowingEventHandler PopupMenuShowing;
		public event MasterRowEmptyEventHandler MasterRowEmpty;
		public event MasterRowGetChildListEventHandler MasterRowGetChildList;
		public event MasterRowGetRelationNameEventHandler MasterRowGetRelationName;
		public event MasterRowGetRelationCountEventHandler MasterRowGetRelationCount;
		public event FilterPopupDateEventHandler ShowFilterPopupDate;
		public event CustomFilterDialogEventHandler CustomFilterDialog;
		public event RowHeightEventHandler CalcRowHeight;
		public event MouseEventHandler MouseDown;
		public event MouseEventHandler MouseUp;
		public event MouseEventHandler MouseMove;
		public event EventHandler DoubleClick;
		public int SelectedRowsCount { get { return GridControl == null ? 0 : GridControl.Grid.SelectedRows.Count; } }
		public int[] GetSelectedRows() {
			if (GridControl == null) return new int[0];
			return GridControl.Grid.SelectedRows.Cast<DataGridViewRow>().Select(row => row.Index).OrderBy(index => index).ToArray();
		}
		public void SelectRow(int rowHandle) {
			if (GridControl != null && rowHandle >= 0 && rowHandle < GridControl.Grid.Rows.Count) GridControl.Grid.Rows[rowHandle].Selected = true;
		}
		public void UnselectRow(int rowHandle) {
			if (GridControl != null && rowHandle >= 0 && rowHandle < GridControl.Grid.Rows.Count) GridControl.Grid.Rows[rowHandle].Selected = false;
		}
		public void ClearSelection() { if (GridControl != null) GridControl.Grid.ClearSelection(); }
		/// <summary>Selects the rows from one handle to the other (either way round), adding to the selection.</summary>
		public void SelectRange(int startRowHandle, int endRowHandle) {
			for (int i = Math.Min(startRowHandle, endRowHandle); i <= Math.Max(startRowHandle, endRowHandle); i++) SelectRow(i);
		}
		public void BeginSelection() { }
		public void EndSelection() { }
		public void ShowFindPanel() { if (GridControl != null) GridControl.FindPanelVisible = true; }
		public void HideFindPanel() {
			if (GridControl == null) return;
			GridControl.FindPanelVisible = false;
			FindFilterText = "";
		}
		public void CollapseMasterRow(int rowHandle) { }
		/// <summary>Where a point of the grid control falls: a row's cell, the row indicator, or neither.</summary>
		public GridHitInfo CalcHitInfo(Point point) {
			GridHitInfo info = new GridHitInfo();
			if (GridControl == null) return info;
			DataGridView grid = GridControl.Grid;
			DataGridView.HitTestInfo hit = grid.HitTest(point.X - grid.Left, point.Y - grid.Top);
			info.RowHandle = hit.RowIndex >= 0 ? hit.RowIndex : GridControl.InvalidRowHandle;
			if (hit.Type == DataGridViewHitTestType.Cell) info.HitTest = GridHitTest.RowCell;
			else if (hit.Type == DataGridViewHitTestType.RowHeader) info.HitTest = GridHitTest.RowIndicator;
			else if (hit.Type == DataGridViewHitTestType.ColumnHeader) info.HitTest = GridHitTest.Column;
			return info;
		}
		public void ShowPrintPreview() { if (GridControl != null) GridControl.ShowPrintPreview(); }
		internal override void Bind() {
			DataGridView grid = GridControl.Grid;
			grid.RowHeadersVisible = OptionsView.ShowIndicator;
			grid.MultiSelect = OptionsSelection.MultiSelect;
			grid.AutoSizeRowsMode = OptionsView.RowAutoHeight ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None;
			base.Bind();
		}
		internal void OnMouseDown(MouseEventArgs e) { MouseDown?.Invoke(this, e); }
		internal void OnMouseUp(MouseEventArgs e) { MouseUp?.Invoke(this, e); }
		internal void OnMouseMove(MouseEventArgs e) { MouseMove?.Invoke(this, e); }
		internal void OnDoubleClick() { DoubleClick?.Invoke(this, EventArgs.Empty); }
		internal void OnPopupMenu(Point point) {
			GridHitInfo hit = CalcHitInfo(point);
			PopupMenuShowing?.Invoke(this, new PopupMenuShowingEventArgs(hit, point));
		}
	}
}

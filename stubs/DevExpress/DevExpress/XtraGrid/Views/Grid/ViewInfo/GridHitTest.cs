// Stand-in for DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest: the part of a grid view a point falls on.
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo {
	public enum GridHitTest { None, RowCell, RowIndicator, Column, EmptyRow }
}

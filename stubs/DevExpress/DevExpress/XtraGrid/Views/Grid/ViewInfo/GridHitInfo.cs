// Stand-in for DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo: where a point of a grid view falls.
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo {
	public class GridHitInfo {
		public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
		public GridHitTest HitTest { get; internal set; }
		public bool InRow { get { return RowHandle >= 0; } }
		public bool InRowCell { get { return HitTest == GridHitTest.RowCell; } }
	}
}

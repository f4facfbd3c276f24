// Stand-in for DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs and its handler: a menu is about to open at a point of a grid view.
using System;
using System.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
namespace DevExpress.XtraGrid.Views.Grid {
	public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
	public class PopupMenuShowingEventArgs : EventArgs {
		public PopupMenuShowingEventArgs(GridHitInfo hitInfo, Point point) { HitInfo = hitInfo; Point = point; }
		public GridHitInfo HitInfo { get; private set; }
		public Point Point { get; private set; }
		public bool Allow { get; set; } = true;
	}
}

// Stand-in for DevExpress.XtraBars.ItemClickEventArgs and its handler: the bar item clicked.
using System;
namespace DevExpress.XtraBars {
	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
	public class ItemClickEventArgs : EventArgs {
		public ItemClickEventArgs(BarItem item, object link) { Item = item; Link = link; }
		public BarItem Item { get; private set; }
		public object Link { get; private set; }
	}
}

// Stand-in for DevExpress.XtraBars.PopupMenu: a context menu of linked bar items, shown at a screen point.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace DevExpress.XtraBars {
	public class PopupMenu : Component, ISupportInitialize {
		public PopupMenu() { LinksPersistInfo = new LinksInfo(); }
		public PopupMenu(IContainer container) : this() { container.Add(this); }
		public LinksInfo LinksPersistInfo { get; private set; }
		public BarManager Manager { get; set; }
		public string Name { get; set; }
		public event EventHandler Popup;
		public void ShowPopup(BarManager manager, Point screenPoint) {
			ContextMenuStrip menu = new ContextMenuStrip();
			Popup?.Invoke(this, EventArgs.Empty);
			foreach (LinkPersistInfo link in LinksPersistInfo) {
				if (link.BeginGroup) menu.Items.Add(new ToolStripSeparator());
				menu.Items.Add(link.Item.CreateStripItem());
			}
			menu.Show(screenPoint);
		}
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}
}

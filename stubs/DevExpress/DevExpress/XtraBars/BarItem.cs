// Stand-in for DevExpress.XtraBars.BarItem: an item that bars, menus and ribbons show, known by its id: its caption,
// images, tooltip, whether it is shown and enabled; a click raises ItemClick. The strips showing it follow its changes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraBars {
	public class BarItem : Component {
		string caption;
		bool enabled = true;
		BarItemVisibility visibility = BarItemVisibility.Always;
		internal readonly List<ToolStripItem> Shown = new List<ToolStripItem>();
		public BarItem() { ImageOptions = new BarItemImageOptions(); }
		public int Id { get; set; }
		public string Caption { get { return caption; } set { caption = value; Update(); } }
		public string Name { get; set; }
		public BarItemImageOptions ImageOptions { get; private set; }
		public SuperToolTip SuperTip { get; set; }
		public BorderStyles Border { get; set; }
		public BarItemLinkAlignment Alignment { get; set; }
		public BarItemPaintStyle PaintStyle { get; set; }
		public bool Enabled { get { return enabled; } set { enabled = value; Update(); } }
		public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; Update(); } }
		public BarManager Manager { get; set; }
		public event ItemClickEventHandler ItemClick;
		public void PerformClick() { OnClick(); }
		internal protected virtual void OnClick() { ItemClick?.Invoke(this, new ItemClickEventArgs(this, null)); }
		// Makes the strip item that shows this item in a bar or menu.
		internal virtual ToolStripItem CreateStripItem() {
			ToolStripButton button = new ToolStripButton();
			button.Click += (s, e) => OnClick();
			return Track(button);
		}
		internal ToolStripItem Track(ToolStripItem item) {
			Shown.Add(item);
			UpdateItem(item);
			return item;
		}
		internal virtual void UpdateItem(ToolStripItem item) {
			item.Text = caption;
			item.Enabled = enabled;
			item.Visible = visibility != BarItemVisibility.Never;
			item.Alignment = Alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
		}
		internal void Update() { foreach (ToolStripItem item in Shown) UpdateItem(item); }
	}
}

// Stand-in for DevExpress.XtraBars.Ribbon.RibbonControl: the strip at the top of a ribbon form, holding the form's bar items and its display options.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
namespace DevExpress.XtraBars.Ribbon {
	public class RibbonControl : Control, ISupportInitialize, IDXMenuManager {
		public RibbonControl() {
			Dock = DockStyle.Top;
			Items = new BarItems();
			ExpandCollapseItem = new BarItem();
			Toolbar = new RibbonQuickAccessToolbar();
		}
		// Every item the ribbon knows; an item shows only where a page group places it.
		public BarItems Items { get; private set; }
		public BarItem ExpandCollapseItem { get; private set; }
		public RibbonQuickAccessToolbar Toolbar { get; private set; }
		public int MaxItemId { get; set; }
		public RibbonControlStyle RibbonStyle { get; set; }
		public DefaultBoolean ShowApplicationButton { get; set; }
		public bool ShowCategoryInCaption { get; set; }
		public DefaultBoolean ShowDisplayOptionsMenuButton { get; set; }
		public DefaultBoolean ShowExpandCollapseButton { get; set; }
		public ShowPageHeadersMode ShowPageHeadersMode { get; set; }
		public bool ShowQatLocationSelector { get; set; }
		public bool ShowToolbarCustomizeItem { get; set; }
		void ISupportInitialize.BeginInit() { SuspendLayout(); }
		void ISupportInitialize.EndInit() { ResumeLayout(false); }
	}
}

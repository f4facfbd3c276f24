// Stand-in for DevExpress.XtraBars.BarSubItem: an item that opens a menu of the items it links.
using System.Windows.Forms;
namespace DevExpress.XtraBars {
	public class BarSubItem : BarItem {
		public BarSubItem() { LinksPersistInfo = new LinksInfo(); }
		public LinksInfo LinksPersistInfo { get; private set; }
		public MenuDrawMode MenuDrawMode { get; set; }
		internal override ToolStripItem CreateStripItem() {
			ToolStripDropDownButton button = new ToolStripDropDownButton();
			foreach (LinkPersistInfo link in LinksPersistInfo) button.DropDownItems.Add(link.Item.CreateStripItem());
			return Track(button);
		}
	}
}

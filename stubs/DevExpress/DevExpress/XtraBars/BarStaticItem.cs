// Stand-in for DevExpress.XtraBars.BarStaticItem: an item that shows a text.
using System.Windows.Forms;
namespace DevExpress.XtraBars {
	public class BarStaticItem : BarItem {
		internal override ToolStripItem CreateStripItem() { return Track(new ToolStripLabel()); }
	}
}

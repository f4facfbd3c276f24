// Stand-in for DevExpress.XtraBars.BarStaticItem: an item that shows a text.
namespace DevExpress.XtraBars {
	public class BarStaticItem : BarItem {
	}
}

// Stand-in for DevExpress.XtraBars.BarButtonItem: a button of a bar or menu.
namespace DevExpress.XtraBars {
	public class BarButtonItem : BarItem {
	}
}

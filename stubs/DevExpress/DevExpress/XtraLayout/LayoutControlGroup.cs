// Stand-in for DevExpress.XtraLayout.LayoutControlGroup: a group of a layout control (its root is one).
namespace DevExpress.XtraLayout {
	public class LayoutControlGroup : LayoutGroup {
	}
}

// Stand-in for DevExpress.XtraLayout.LayoutControlItemWrapper: the property-grid wrapper of a layout control item.
namespace DevExpress.XtraLayout {
	public class LayoutControlItemWrapper : BasePropertyGridObjectWrapper {
		protected LayoutControlItem Item { get { return WrappedObject as LayoutControlItem; } }
		public override BasePropertyGridObjectWrapper Clone() { return new LayoutControlItemWrapper(); }
	}
}

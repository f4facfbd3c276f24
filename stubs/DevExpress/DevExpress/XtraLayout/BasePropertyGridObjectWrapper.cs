// Stand-in for DevExpress.XtraLayout.BasePropertyGridObjectWrapper: what a layout's customization shows of an item in its
// property grid; a wrapper is cloned for each item.
namespace DevExpress.XtraLayout {
	public class BasePropertyGridObjectWrapper {
		public object WrappedObject { get; set; }
		public virtual BasePropertyGridObjectWrapper Clone() { return new BasePropertyGridObjectWrapper(); }
	}
}

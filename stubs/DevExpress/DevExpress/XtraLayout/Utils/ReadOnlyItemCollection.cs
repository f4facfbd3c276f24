// Stand-in for DevExpress.XtraLayout.Utils.ReadOnlyItemCollection: the items of a layout control, read only.
using System.Collections.Generic;
namespace DevExpress.XtraLayout.Utils {
	public class ReadOnlyItemCollection : System.Collections.ObjectModel.ReadOnlyCollection<DevExpress.XtraLayout.BaseLayoutItem> {
		public ReadOnlyItemCollection(IList<DevExpress.XtraLayout.BaseLayoutItem> items) : base(items) { }
	}
}

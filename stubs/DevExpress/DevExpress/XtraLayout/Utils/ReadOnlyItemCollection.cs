// Stand-in for DevExpress.XtraLayout.Utils.ReadOnlyItemCollection: the items of a layout control, in order.
using System.Collections.Generic;
namespace DevExpress.XtraLayout.Utils {
	public class ReadOnlyItemCollection : List<DevExpress.XtraLayout.BaseLayoutItem> {
	}
}

// Stand-in for DevExpress.XtraBars.BarItems: the items a bar manager or ribbon knows.
using System.Collections.Generic;
namespace DevExpress.XtraBars {
	public class BarItems : List<BarItem> {
	}
}

// Stand-in for DevExpress.XtraBars.Bars: a bar manager's bars.
using System.Collections.Generic;
namespace DevExpress.XtraBars {
	public class Bars : List<Bar> {
	}
}

// Stand-in for DevExpress.XtraBars.BarDockControl: the strip along one side of a form or control where a bar
// manager's bars dock.
using System.Windows.Forms;
namespace DevExpress.XtraBars {
	public class BarDockControl : Panel {
		public BarManager Manager { get; set; }
	}
}

// Stand-in for DevExpress.XtraEditors.Drawing.CalendarControlInfoArgs: what a calendar painter draws a calendar with.
using DevExpress.Utils.Drawing;
namespace DevExpress.XtraEditors.Drawing {
	public class CalendarControlInfoArgs : ControlGraphicsInfoArgs {
	}
}

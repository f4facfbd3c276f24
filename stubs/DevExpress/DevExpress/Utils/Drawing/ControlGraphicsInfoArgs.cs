// Stand-in for DevExpress.Utils.Drawing.ControlGraphicsInfoArgs: what a painter draws a control's part with.
namespace DevExpress.Utils.Drawing {
	public class ControlGraphicsInfoArgs {
	}
}

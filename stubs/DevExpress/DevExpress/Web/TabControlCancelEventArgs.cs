// Stand-in for DevExpress.Web.TabControlCancelEventArgs: the arguments of a tab change that a handler may cancel.
namespace DevExpress.Web {
	public class TabControlCancelEventArgs : System.ComponentModel.CancelEventArgs {
	}
}

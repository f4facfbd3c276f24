// Stand-in for Infragistics.Web.UI.ListControls.DropDownAutoPostBackFlags: whether a drop-down's selection change posts
// the page back.
namespace Infragistics.Web.UI.ListControls {
	public class DropDownAutoPostBackFlags {
		public AutoPostBackFlag SelectionChanged { get; set; }
	}
}

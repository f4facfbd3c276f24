// Stand-in for Infragistics.Web.UI.ListControls.DropDownClientEvents: the client-side script run when a drop-down's
// selection changes.
namespace Infragistics.Web.UI.ListControls {
	public class DropDownClientEvents {
		public string SelectionChanged { get; set; }
	}
}

// Stand-in for Infragistics.Web.UI.ListControls.DropDownItemCollection: the entries of a drop-down list.
namespace Infragistics.Web.UI.ListControls {
	public class DropDownItemCollection : System.Collections.Generic.List<DropDownItem> {
	}
}

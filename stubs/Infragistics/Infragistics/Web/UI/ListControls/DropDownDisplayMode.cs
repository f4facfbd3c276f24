// Stand-in for Infragistics.Web.UI.ListControls.DropDownDisplayMode: whether a drop-down takes typed text, only its items,
// or nothing.
namespace Infragistics.Web.UI.ListControls {
	public enum DropDownDisplayMode { DropDown, DropDownList, ReadOnly, ReadOnlyList }
}

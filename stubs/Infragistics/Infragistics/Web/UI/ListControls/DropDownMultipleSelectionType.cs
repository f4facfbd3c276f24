// Stand-in for Infragistics.Web.UI.ListControls.DropDownMultipleSelectionType: how several items are picked.
namespace Infragistics.Web.UI.ListControls {
	public enum DropDownMultipleSelectionType { Checkbox, Keyboard }
}

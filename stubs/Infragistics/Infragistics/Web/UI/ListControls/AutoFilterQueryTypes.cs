// Stand-in for Infragistics.Web.UI.ListControls.AutoFilterQueryTypes: how typed text matches a drop-down's items.
namespace Infragistics.Web.UI.ListControls {
	public enum AutoFilterQueryTypes { StartsWith, EndsWith, Contains, DoesNotContain, Equals }
}

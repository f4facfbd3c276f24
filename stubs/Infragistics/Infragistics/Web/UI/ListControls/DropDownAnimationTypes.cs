// Stand-in for Infragistics.Web.UI.ListControls.DropDownAnimationTypes: how a drop-down's list opens.
namespace Infragistics.Web.UI.ListControls {
	public enum DropDownAnimationTypes { Linear, EaseIn, EaseOut, Bounce }
}

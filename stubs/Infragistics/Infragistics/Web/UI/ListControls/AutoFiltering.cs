// Stand-in for Infragistics.Web.UI.ListControls.AutoFiltering: where a drop-down narrows its items to the typed text.
namespace Infragistics.Web.UI.ListControls {
	public enum AutoFiltering { Off, Client, Server }
}

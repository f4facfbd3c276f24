// Stand-in for the namespace Infragistics.Web.UI.EditorControls: callers import it and use none of its types; this marks it.
namespace Infragistics.Web.UI.EditorControls {
	internal static class NamespaceDoc { }
}

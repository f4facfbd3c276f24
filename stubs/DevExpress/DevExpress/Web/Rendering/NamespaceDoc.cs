// Stand-in for the namespace DevExpress.Web.Rendering: callers import it and use none of its types; this marks it.
namespace DevExpress.Web.Rendering {
	internal static class NamespaceDoc {
	}
}

// Stand-in for the namespace DevExpress.Utils.Drawing.Helpers: callers import it and use none of its types; this marks it.
namespace DevExpress.Utils.Drawing.Helpers {
	internal static class NamespaceDoc {
	}
}

// Stand-in for the namespace DevExpress.Charts.Model: callers import it and use none of its types; this marks it.
namespace DevExpress.Charts.Model {
	internal static class NamespaceDoc {
	}
}

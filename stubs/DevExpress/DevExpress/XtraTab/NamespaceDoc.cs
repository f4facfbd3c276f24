// Stand-in for the namespace DevExpress.XtraTab: callers import it and use none of its types; this marks it.
namespace DevExpress.XtraTab {
	internal static class NamespaceDoc {
	}
}

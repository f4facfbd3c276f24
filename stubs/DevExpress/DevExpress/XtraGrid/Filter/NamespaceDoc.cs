// Stand-in for the namespace DevExpress.XtraGrid.Filter: callers import it and use none of its types; this marks it.
namespace DevExpress.XtraGrid.Filter {
	internal static class NamespaceDoc {
	}
}

// Stand-in for the namespace DevExpress.XtraGrid.Views.Layout: callers import it and use none of its types; this marks it.
namespace DevExpress.XtraGrid.Views.Layout {
	internal static class NamespaceDoc {
	}
}

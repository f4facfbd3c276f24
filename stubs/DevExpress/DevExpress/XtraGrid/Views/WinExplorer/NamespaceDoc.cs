// Stand-in for the namespace DevExpress.XtraGrid.Views.WinExplorer: callers import it and use none of its types; this marks it.
namespace DevExpress.XtraGrid.Views.WinExplorer {
	internal static class NamespaceDoc {
	}
}

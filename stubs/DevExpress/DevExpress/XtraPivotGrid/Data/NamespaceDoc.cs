// Stand-in for the namespace DevExpress.XtraPivotGrid.Data: callers import it and use none of its types; this marks it.
namespace DevExpress.XtraPivotGrid.Data {
	internal static class NamespaceDoc {
	}
}

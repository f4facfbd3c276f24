// Stand-in for the namespace DevExpress.XtraEditors.ViewInfo: callers import it and use none of its types; this marks it.
namespace DevExpress.XtraEditors.ViewInfo {
	internal static class NamespaceDoc {
	}
}

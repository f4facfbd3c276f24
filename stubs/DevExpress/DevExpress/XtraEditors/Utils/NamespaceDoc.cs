// Stand-in for the namespace DevExpress.XtraEditors.Utils: callers import it and use none of its types; this marks it.
namespace DevExpress.XtraEditors.Utils {
	internal static class NamespaceDoc {
	}
}

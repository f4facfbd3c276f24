// Stand-in for the namespace DevExpress.XtraSpreadsheet.Utils: callers import it and use none of its types; this marks it.
namespace DevExpress.XtraSpreadsheet.Utils {
	internal static class NamespaceDoc { }
}

// Stand-in for DevExpress.XtraPrinting.TextExportMode: whether an export writes cells' values or their shown text.
namespace DevExpress.XtraPrinting {
	public enum TextExportMode { Value, Text }
}

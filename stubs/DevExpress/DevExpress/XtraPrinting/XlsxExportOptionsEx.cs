// Stand-in for DevExpress.XtraPrinting.XlsxExportOptionsEx: Excel export settings.
using DevExpress.Export;
namespace DevExpress.XtraPrinting {
	public class XlsxExportOptionsEx {
		public ExportType ExportType { get; set; }
		public TextExportMode TextExportMode { get; set; }
		public string SheetName { get; set; } = "Sheet1";
	}
}

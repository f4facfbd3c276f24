// Stand-in for DevExpress.XtraPrinting.CsvExportOptionsEx: CSV export settings.
using DevExpress.Export;
namespace DevExpress.XtraPrinting {
	public class CsvExportOptionsEx {
		public ExportType ExportType { get; set; }
		public TextExportMode TextExportMode { get; set; }
		public string Separator { get; set; } = ",";
	}
}

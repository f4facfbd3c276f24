// Stand-in for DevExpress.XtraPrinting.PdfExportOptions: PDF export settings.
namespace DevExpress.XtraPrinting {
	public class PdfExportOptions {
		public bool ShowPrintDialogOnOpen { get; set; }
	}
}

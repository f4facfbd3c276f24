// Stand-in for DevExpress.Web.ASPxGridViewExportSettings: how a grid exports itself (the kind of Excel export, and
// whether the page's script may ask for an export).
using DevExpress.Export;
namespace DevExpress.Web {
	public class ASPxGridViewExportSettings {
		public ExportType ExcelExportMode { get; set; }
		public bool EnableClientSideExportAPI { get; set; }
	}
}

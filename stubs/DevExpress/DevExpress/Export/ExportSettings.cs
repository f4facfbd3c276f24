// Stand-in for DevExpress.Export.ExportSettings: the kind of export used when a call names none.
namespace DevExpress.Export {
	public static class ExportSettings {
		public static ExportType DefaultExportType { get; set; }
	}
}

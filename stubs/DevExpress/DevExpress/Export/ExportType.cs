// Stand-in for DevExpress.Export.ExportType: how a grid is exported (as data or as shown).
namespace DevExpress.Export {
	public enum ExportType { Default, DataAware, WYSIWYG }
}

// Stand-in for DevExpress.Web.GridViewDetailExportMode: whether an export takes the detail rows.
namespace DevExpress.Web {
	public enum GridViewDetailExportMode { None, Expanded, All }
}

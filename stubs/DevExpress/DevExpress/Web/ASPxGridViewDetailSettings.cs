// Stand-in for DevExpress.Web.ASPxGridViewDetailSettings: whether a grid shows detail rows and exports them.
namespace DevExpress.Web {
	public class ASPxGridViewDetailSettings {
		public bool ShowDetailRow { get; set; }
		public GridViewDetailExportMode ExportMode { get; set; }
	}
}

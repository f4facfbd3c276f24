// Stand-in for DevExpress.Web.ASPxGridViewEditingSettings: how a grid edits its rows.
namespace DevExpress.Web {
	public class ASPxGridViewEditingSettings {
		public GridViewEditingMode Mode { get; set; }
	}
}

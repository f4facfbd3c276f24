// Stand-in for DevExpress.Web.ASPxGridViewSearchPanelSettings: whether a grid shows its search box.
namespace DevExpress.Web {
	public class ASPxGridViewSearchPanelSettings {
		public bool Visible { get; set; }
	}
}

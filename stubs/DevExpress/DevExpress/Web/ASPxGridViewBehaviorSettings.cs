// Stand-in for DevExpress.Web.ASPxGridViewBehaviorSettings: whether a grid sorts on a header click and keeps a focused row.
namespace DevExpress.Web {
	public class ASPxGridViewBehaviorSettings {
		public bool AllowSort { get; set; } = true;
		public bool AllowFocusedRow { get; set; }
	}
}

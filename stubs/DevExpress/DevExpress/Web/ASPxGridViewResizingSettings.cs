// Stand-in for DevExpress.Web.ASPxGridViewResizingSettings: how a grid's columns are resized.
namespace DevExpress.Web {
	public class ASPxGridViewResizingSettings {
		public ColumnResizeMode ColumnResizeMode { get; set; }
		public ResizingMode Visualization { get; set; }
	}
}

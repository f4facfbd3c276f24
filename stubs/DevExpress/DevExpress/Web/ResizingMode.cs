// Stand-in for DevExpress.Web.ResizingMode: whether a resized column changes at once or on release.
namespace DevExpress.Web {
	public enum ResizingMode { Live, Postponed }
}

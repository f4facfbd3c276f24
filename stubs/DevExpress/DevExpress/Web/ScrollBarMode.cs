// Stand-in for DevExpress.Web.ScrollBarMode: when a grid shows a scroll bar.
namespace DevExpress.Web {
	public enum ScrollBarMode { Hidden, Visible, Auto }
}

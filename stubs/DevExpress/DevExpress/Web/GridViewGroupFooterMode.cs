// Stand-in for DevExpress.Web.GridViewGroupFooterMode: whether a grid shows a footer under each group.
namespace DevExpress.Web {
	public enum GridViewGroupFooterMode { Hidden, VisibleIfExpanded, VisibleAlways }
}

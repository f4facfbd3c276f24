// Stand-in for the DevExpress.XtraGrid.Views.Grid enumerations of how groups and group footers are drawn.
namespace DevExpress.XtraGrid.Views.Grid {
	public enum GroupDrawMode { Default, Standard, Office }
	public enum GroupFooterShowMode { Hidden, VisibleIfExpanded, VisibleAlways }
}

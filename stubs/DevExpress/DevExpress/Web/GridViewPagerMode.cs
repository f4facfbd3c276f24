// Stand-in for DevExpress.Web.GridViewPagerMode: whether a grid shows its rows page by page, all at once, or adds pages
// as the list is scrolled.
namespace DevExpress.Web {
	public enum GridViewPagerMode { ShowPager, ShowAllRecords, EndlessPaging }
}

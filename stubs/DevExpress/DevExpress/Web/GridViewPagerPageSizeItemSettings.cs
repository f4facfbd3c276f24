// Stand-in for DevExpress.Web.PageSizeItemSettings as a grid pager has it: whether the page-size choice shows, its sizes
// and an "all rows" entry.
namespace DevExpress.Web {
	public class GridViewPagerPageSizeItemSettings {
		public bool Visible { get; set; }
		public bool ShowAllItem { get; set; }
		public string[] Items { get; set; } = new string[0];
	}
}

// Stand-in for DevExpress.Web.ASPxGridViewPagerSettings: how a grid pages its rows: the mode, rows per page, where the
// pager stands and its page-size choice.
using System.Web.UI.WebControls;
namespace DevExpress.Web {
	public class ASPxGridViewPagerSettings {
		public GridViewPagerMode Mode { get; set; }
		public int PageSize { get; set; } = 10;
		public PagerPosition Position { get; set; } = PagerPosition.Bottom;
		public GridViewPagerPageSizeItemSettings PageSizeItemSettings { get; } = new GridViewPagerPageSizeItemSettings();
	}
}

// Stand-in for DevExpress.Web.ASPxGridViewSettings: which parts a grid shows (filter row, header filters, footer, group
// panel and footers) and its horizontal scroll bar.
namespace DevExpress.Web {
	public class ASPxGridViewSettings {
		public bool ShowFilterRow { get; set; }
		public bool ShowFilterRowMenu { get; set; }
		public bool ShowHeaderFilterButton { get; set; }
		public bool ShowFooter { get; set; }
		public GridViewGroupFooterMode ShowGroupFooter { get; set; }
		public bool ShowGroupPanel { get; set; }
		public ScrollBarMode HorizontalScrollBarMode { get; set; }
	}
}

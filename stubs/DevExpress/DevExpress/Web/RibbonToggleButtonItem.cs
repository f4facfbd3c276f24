// Stand-in for DevExpress.Web.RibbonToggleButtonItem: a ribbon button that stays pressed or not.
namespace DevExpress.Web {
	public class RibbonToggleButtonItem : RibbonButtonItem {
		public RibbonToggleButtonItem() { }
		public RibbonToggleButtonItem(string name, RibbonItemSize size) : base(name, size) { }
		public bool Checked { get; set; }
	}
}

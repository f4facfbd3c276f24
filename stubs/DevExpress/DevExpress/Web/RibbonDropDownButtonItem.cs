// Stand-in for DevExpress.Web.RibbonDropDownButtonItem: a ribbon button that opens a list of items.
namespace DevExpress.Web {
	public class RibbonDropDownButtonItem : RibbonButtonItem {
		readonly Collection<RibbonDropDownButtonItem> items = new Collection<RibbonDropDownButtonItem>();
		public RibbonDropDownButtonItem() { }
		public RibbonDropDownButtonItem(string name, RibbonItemSize size) : base(name, size) { }
		public Collection<RibbonDropDownButtonItem> Items { get { return items; } }
		public bool DropDownMode { get; set; }
	}
}

// Stand-in for DevExpress.Web.RibbonDropDownToggleButtonItem: a drop-down entry that is checked or not.
namespace DevExpress.Web {
	public class RibbonDropDownToggleButtonItem : RibbonDropDownButtonItem {
		public RibbonDropDownToggleButtonItem() { }
		public RibbonDropDownToggleButtonItem(string name, RibbonItemSize size) : base(name, size) { }
		public bool Checked { get; set; }
	}
}

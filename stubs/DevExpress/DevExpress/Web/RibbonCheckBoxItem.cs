// Stand-in for DevExpress.Web.RibbonCheckBoxItem: a ribbon check box.
namespace DevExpress.Web {
	public class RibbonCheckBoxItem : RibbonItemBase {
		public bool Checked { get; set; }
	}
}

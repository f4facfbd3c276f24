// Stand-in for DevExpress.Web.RibbonSpinEditItem: a ribbon spin editor.
namespace DevExpress.Web {
	public class RibbonSpinEditItem : RibbonItemBase {
		readonly SpinEditProperties propertiesSpinEdit = new SpinEditProperties();
		public SpinEditProperties PropertiesSpinEdit { get { return propertiesSpinEdit; } }
		public decimal Value { get; set; }
	}
}

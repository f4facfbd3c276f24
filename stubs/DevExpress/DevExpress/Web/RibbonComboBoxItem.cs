// Stand-in for DevExpress.Web.RibbonComboBoxItem: a ribbon combo box with its list items.
namespace DevExpress.Web {
	public class RibbonComboBoxItem : RibbonItemBase {
		readonly ListEditItemCollection items = new ListEditItemCollection();
		readonly ComboBoxProperties propertiesComboBox = new ComboBoxProperties();
		public ListEditItemCollection Items { get { return items; } }
		public ComboBoxProperties PropertiesComboBox { get { return propertiesComboBox; } }
		public string CssClass { get; set; }
	}
}

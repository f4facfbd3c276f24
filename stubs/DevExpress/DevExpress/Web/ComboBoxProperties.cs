// Stand-in for DevExpress.Web.ComboBoxProperties: a combo box's items and the type of their values.
namespace DevExpress.Web {
	public class ComboBoxProperties : EditPropertiesBase {
		public System.Type ValueType { get; set; }
		public ListEditItemCollection Items { get; } = new ListEditItemCollection();
	}
}

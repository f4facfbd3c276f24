// Stand-in for DevExpress.Web.ComboBoxProperties: the type of a combo box's item values.
namespace DevExpress.Web {
	public class ComboBoxProperties {
		public System.Type ValueType { get; set; }
	}
}

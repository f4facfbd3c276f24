// Stand-in for DevExpress.Web.GridViewDataComboBoxColumn: a grid column whose values are picked from a list.
namespace DevExpress.Web {
	public class GridViewDataComboBoxColumn : GridViewDataColumn {
		public ComboBoxProperties PropertiesComboBox { get { return (ComboBoxProperties)PropertiesEdit; } }
		protected override EditPropertiesBase CreateEditProperties() { return new ComboBoxProperties(); }
	}
}

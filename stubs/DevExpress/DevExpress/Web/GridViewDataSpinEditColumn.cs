// Stand-in for DevExpress.Web.GridViewDataSpinEditColumn: a grid column of numbers.
namespace DevExpress.Web {
	public class GridViewDataSpinEditColumn : GridViewDataColumn {
		public SpinEditProperties PropertiesSpinEdit { get { return (SpinEditProperties)PropertiesEdit; } }
		protected override EditPropertiesBase CreateEditProperties() { return new SpinEditProperties(); }
	}
}

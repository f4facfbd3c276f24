// Stand-in for DevExpress.Web.GridViewDataDateColumn: a grid column of dates.
namespace DevExpress.Web {
	public class GridViewDataDateColumn : GridViewDataColumn {
		public DateEditProperties PropertiesDateEdit { get { return (DateEditProperties)PropertiesEdit; } }
		protected override EditPropertiesBase CreateEditProperties() { return new DateEditProperties(); }
	}
}

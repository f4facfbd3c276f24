// Stand-in for DevExpress.Web.GridViewDataColumnHeaderFilterSettings: how a column's header filter offers its values.
namespace DevExpress.Web {
	public class GridViewDataColumnHeaderFilterSettings {
		public GridHeaderFilterMode Mode { get; set; }
	}
}

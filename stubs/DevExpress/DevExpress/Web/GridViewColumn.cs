// Stand-in for DevExpress.Web.GridViewColumn: a column of an ASPxGridView.
namespace DevExpress.Web {
	public class GridViewColumn : WebColumnBase {
		public ASPxGridView Grid { get; internal set; }
	}
}

// Stand-in for DevExpress.Web.GridViewDataCheckColumn: a grid column of yes/no values.
namespace DevExpress.Web {
	public class GridViewDataCheckColumn : GridViewDataColumn {
	}
}

// Stand-in for DevExpress.Web.GridViewDataTimeEditColumn: a grid column of times.
namespace DevExpress.Web {
	public class GridViewDataTimeEditColumn : GridViewDataColumn {
	}
}

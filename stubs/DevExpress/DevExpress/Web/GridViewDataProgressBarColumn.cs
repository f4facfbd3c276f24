// Stand-in for DevExpress.Web.GridViewDataProgressBarColumn: a grid column of numbers shown as progress bars.
namespace DevExpress.Web {
	public class GridViewDataProgressBarColumn : GridViewDataColumn {
	}
}

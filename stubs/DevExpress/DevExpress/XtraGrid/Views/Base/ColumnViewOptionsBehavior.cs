// Stand-in for DevExpress.XtraGrid.Views.Base.ColumnViewOptionsBehavior: whether a view's cells can be edited and whether
// it makes its columns from the data source.
using DevExpress.Utils.Controls;
namespace DevExpress.XtraGrid.Views.Base {
	public class ColumnViewOptionsBehavior : BaseOptions {
		public ColumnViewOptionsBehavior() { Editable = true; AutoPopulateColumns = true; }
		public bool Editable { get; set; }
		public bool AutoPopulateColumns { get; set; }
	}
}

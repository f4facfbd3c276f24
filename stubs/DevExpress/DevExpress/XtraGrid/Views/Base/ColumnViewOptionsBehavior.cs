// Stand-in for DevExpress.XtraGrid.Views.Base.ColumnViewOptionsBehavior: whether a view's cells can be edited.
using DevExpress.Utils.Controls;
namespace DevExpress.XtraGrid.Views.Base {
	public class ColumnViewOptionsBehavior : BaseOptions {
		public ColumnViewOptionsBehavior() { Editable = true; }
		public bool Editable { get; set; }
	}
}

// Stand-in for DevExpress.XtraGrid.Views.Base.BaseView: a way a grid control shows its data.
using System.ComponentModel;
namespace DevExpress.XtraGrid.Views.Base {
	public class BaseView : Component, ISupportInitialize {
		public string Name { get; set; }
		public GridControl GridControl { get; set; }
		// Shows the grid control's data source in its grid.
		internal virtual void Bind() { }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { if (GridControl != null) GridControl.RefreshDataSource(); }
	}
}

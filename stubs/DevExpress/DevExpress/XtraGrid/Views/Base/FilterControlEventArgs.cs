// Stand-in for DevExpress.XtraGrid.Views.Base.FilterControlEventArgs and its handler: a view's filter editor was made.
using System;
using System.Windows.Forms;
namespace DevExpress.XtraGrid.Views.Base {
	public delegate void FilterControlEventHandler(object sender, FilterControlEventArgs e);
	public class FilterControlEventArgs : EventArgs {
		public FilterControlEventArgs(Control filterControl) { FilterControl = filterControl; }
		public Control FilterControl { get; private set; }
	}
}

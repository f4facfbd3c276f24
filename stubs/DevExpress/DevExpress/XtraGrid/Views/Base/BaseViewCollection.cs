// Stand-in for a grid control's collection of views (GridControl.ViewCollection).
using System.Collections.ObjectModel;
namespace DevExpress.XtraGrid.Views.Base {
	public class BaseViewCollection : Collection<BaseView> {
		public void AddRange(BaseView[] views) {
			foreach (BaseView view in views) Add(view);
		}
	}
}

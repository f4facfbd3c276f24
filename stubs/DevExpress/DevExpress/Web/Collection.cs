// Stand-in for DevExpress.Web.Collection<T>: a typed list of settings entries that can take over another's entries.
using System.Web.UI;
using DevExpress.Utils;
namespace DevExpress.Web {
	public class Collection<T> : System.Collections.ObjectModel.Collection<T>, IAssignableCollection, IStateManager where T : class {
		bool tracking;
		public virtual void Assign(IAssignableCollection source) {
			Clear();
			if (source == null) return;
			foreach (object item in source) Add((T)item);
		}
		bool IStateManager.IsTrackingViewState { get { return tracking; } }
		void IStateManager.TrackViewState() { tracking = true; }
		object IStateManager.SaveViewState() { return null; }
		void IStateManager.LoadViewState(object state) { }
	}
}

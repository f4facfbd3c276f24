// Stand-in for DevExpress.Web.PropertiesBase: a settings object whose values live in view state and whose owner hears of changes.
using System.Web.UI;
namespace DevExpress.Web {
	public abstract class PropertiesBase : IStateManager {
		readonly StateBag viewState = new StateBag();
		int updateCount;
		bool changedInUpdate;
		protected PropertiesBase() { }
		protected PropertiesBase(IPropertiesOwner owner) { Owner = owner; }
		public IPropertiesOwner Owner { get; private set; }
		protected StateBag ViewState { get { return viewState; } }
		protected object GetObjectProperty(string name, object defaultValue) {
			object value = viewState[name];
			return value ?? defaultValue;
		}
		protected void SetObjectProperty(string name, object defaultValue, object value) {
			if (Equals(value, defaultValue)) viewState.Remove(name);
			else viewState[name] = value;
			Changed();
		}
		protected bool GetBoolProperty(string name, bool defaultValue) { return (bool)GetObjectProperty(name, defaultValue); }
		protected void SetBoolProperty(string name, bool defaultValue, bool value) { SetObjectProperty(name, defaultValue, value); }
		protected int GetIntProperty(string name, int defaultValue) { return (int)GetObjectProperty(name, defaultValue); }
		protected void SetIntProperty(string name, int defaultValue, int value) { SetObjectProperty(name, defaultValue, value); }
		protected string GetStringProperty(string name, string defaultValue) { return (string)GetObjectProperty(name, defaultValue); }
		protected void SetStringProperty(string name, string defaultValue, string value) { SetObjectProperty(name, defaultValue, value); }
		protected object GetEnumProperty(string name, object defaultValue) { return GetObjectProperty(name, defaultValue); }
		protected void SetEnumProperty(string name, object defaultValue, object value) { SetObjectProperty(name, defaultValue, value); }
		public void BeginUpdate() { updateCount++; }
		public void EndUpdate() {
			if (--updateCount == 0 && changedInUpdate) {
				changedInUpdate = false;
				Changed();
			}
		}
		protected void Changed() {
			if (updateCount > 0) changedInUpdate = true;
			else if (Owner != null) Owner.Changed(this);
		}
		public virtual void Assign(PropertiesBase source) { }
		protected virtual IStateManager[] GetStateManagedObjects() { return new IStateManager[0]; }
		bool IStateManager.IsTrackingViewState { get { return ((IStateManager)viewState).IsTrackingViewState; } }
		void IStateManager.TrackViewState() {
			((IStateManager)viewState).TrackViewState();
			foreach (IStateManager child in GetStateManagedObjects()) child.TrackViewState();
		}
		object IStateManager.SaveViewState() {
			IStateManager[] children = GetStateManagedObjects();
			object[] state = new object[children.Length + 1];
			state[0] = ((IStateManager)viewState).SaveViewState();
			for (int i = 0; i < children.Length; i++) state[i + 1] = children[i].SaveViewState();
			return state;
		}
		void IStateManager.LoadViewState(object savedState) {
			object[] state = savedState as object[];
			if (state == null) return;
			((IStateManager)viewState).LoadViewState(state[0]);
			IStateManager[] children = GetStateManagedObjects();
			for (int i = 0; i < children.Length && i + 1 < state.Length; i++) children[i].LoadViewState(state[i + 1]);
		}
	}
}

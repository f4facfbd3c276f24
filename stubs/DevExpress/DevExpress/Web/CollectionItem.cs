// Stand-in for DevExpress.Web.CollectionItem: an entry of a settings collection whose values live in view state.
using System.Web.UI;
namespace DevExpress.Web {
	public abstract class CollectionItem {
		readonly StateBag viewState = new StateBag();
		protected CollectionItem() { }
		protected string GetStringProperty(string name, string defaultValue) { return (string)viewState[name] ?? defaultValue; }
		protected void SetStringProperty(string name, string defaultValue, string value) {
			if (value == defaultValue) viewState.Remove(name);
			else viewState[name] = value;
		}
		public virtual void Assign(CollectionItem source) { }
	}
}

// Stand-in for the web rich edit's WebRichEditStateBasedCommand: a model command applied to each range its parameters list under "states".
using System.Collections;
using System.Collections.Generic;
namespace DevExpress.Web.ASPxRichEdit.Internal {
	public abstract class WebRichEditStateBasedCommand<T> : WebRichEditUpdateModelCommandBase where T : IntervalCommandState, new() {
		protected WebRichEditStateBasedCommand(CommandManager commandManager, Hashtable parameters) : base(commandManager, parameters) { }
		IEnumerable<T> States {
			get {
				ArrayList states = ServerParameters["states"] as ArrayList ?? new ArrayList();
				foreach (Hashtable source in states) {
					T state = new T();
					state.Load(source);
					yield return state;
				}
			}
		}
		protected override bool CanModifyModel() { return true; }
		protected override void PerformModifyModel() {
			foreach (T state in States)
				if (CanModifyModel(state)) PerformModifyModelCore(state);
		}
		protected abstract bool CanModifyModel(T stateObject);
		protected abstract void PerformModifyModelCore(T stateObject);
	}
}

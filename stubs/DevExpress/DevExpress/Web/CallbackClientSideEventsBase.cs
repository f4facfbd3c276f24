// Stand-in for DevExpress.Web.CallbackClientSideEventsBase: the names of client-side script handlers a control is given, by event.
using System.Collections.Generic;
namespace DevExpress.Web {
	public class CallbackClientSideEventsBase {
		readonly Dictionary<string, string> handlers = new Dictionary<string, string>();
		protected string GetEventHandler(string eventName) {
			string handler;
			return handlers.TryGetValue(eventName, out handler) ? handler : string.Empty;
		}
		protected void SetEventHandler(string eventName, string handler) {
			if (string.IsNullOrEmpty(handler)) handlers.Remove(eventName);
			else handlers[eventName] = handler;
		}
		protected virtual void AddEventNames(List<string> names) { }
		public List<string> GetEventNames() {
			List<string> names = new List<string>();
			AddEventNames(names);
			return names;
		}
	}
}

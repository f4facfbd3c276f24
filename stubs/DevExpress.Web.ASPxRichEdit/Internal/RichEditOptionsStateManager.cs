// Stand-in for the web rich edit's RichEditOptionsStateManager: keeps the option values that differ from their defaults, by property name.
using System.Collections.Generic;
namespace DevExpress.Web.ASPxRichEdit.Internal {
	public class RichEditOptionsStateManager {
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public T GetPropertyValue<T>(string name, T defaultValue) {
			object value;
			return values.TryGetValue(name, out value) ? (T)value : defaultValue;
		}
		public void SetPropertyValue<T>(string name, T defaultValue, T value) {
			if (EqualityComparer<T>.Default.Equals(value, defaultValue)) values.Remove(name);
			else values[name] = value;
		}
	}
}

// Stand-in for DevExpress.Web.Internal.HtmlConvertor: reads JSON as Hashtables (objects), ArrayLists (arrays) and plain values.
using System.Collections;
using System.Collections.Generic;
using System.Web.Script.Serialization;
namespace DevExpress.Web.Internal {
	public static class HtmlConvertor {
		public static T FromJSON<T>(string json) { return (T)ToLegacy(new JavaScriptSerializer().DeserializeObject(json)); }
		static object ToLegacy(object value) {
			IDictionary<string, object> map = value as IDictionary<string, object>;
			if (map != null) {
				Hashtable table = new Hashtable();
				foreach (KeyValuePair<string, object> entry in map) table[entry.Key] = ToLegacy(entry.Value);
				return table;
			}
			object[] array = value as object[];
			if (array != null) {
				ArrayList list = new ArrayList();
				foreach (object item in array) list.Add(ToLegacy(item));
				return list;
			}
			return value;
		}
	}
}

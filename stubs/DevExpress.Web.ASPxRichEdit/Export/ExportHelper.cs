// Stand-in for the web rich edit's ExportHelper: writes values into the hashtables sent to the client, under their numbered keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DevExpress;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public static class ExportHelper {
		public static void HtAdd(Hashtable ht, object key, object value) { ht[JSONImportHelper.StringKey(key)] = value; }
		public static void HtBool(Hashtable ht, object key, bool value) { HtAdd(ht, key, value ? 1 : 0); }
		public static void HtString(Hashtable ht, object key, string value) { HtAdd(ht, key, value); }
		public static void HtBytes(Hashtable ht, object key, byte[] value) { HtAdd(ht, key, value != null ? Convert.ToBase64String(value) : null); }
		public static ArrayList ToArrayList<T>(IEnumerable<T> items, Func<T, object> convert) {
			ArrayList list = new ArrayList();
			foreach (T item in items) list.Add(convert(item));
			return list;
		}
		// Text from the client comes base64-encoded UTF-8.
		public static string RestoreTextFromRequest(string base64) { return Encoding.UTF8.GetString(Convert.FromBase64String(base64)); }
		public static XtraRichEdit.DocumentFormat DocumentFormatToXtraRichEditDocumentFormat(DocumentFormat format) {
			return (XtraRichEdit.DocumentFormat)Enum.Parse(typeof(XtraRichEdit.DocumentFormat), format.ToString());
		}
	}
}

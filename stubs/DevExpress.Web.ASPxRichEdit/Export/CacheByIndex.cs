// Stand-in for the web rich edit's CacheByIndex: items sent to the client once and then named by their number.
using System.Collections;
using System.Collections.Generic;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public abstract class CacheByIndex<T> {
		readonly List<T> items = new List<T>();
		protected CacheByIndex() { }
		protected abstract Hashtable getHashtable(T item);
		public int GetIndex(T item) {
			int index = items.IndexOf(item);
			if (index < 0) { items.Add(item); index = items.Count - 1; }
			return index;
		}
		public T this[int index] { get { return items[index]; } }
		public ArrayList ToArrayList() { return ExportHelper.ToArrayList(items, item => getHashtable(item)); }
	}
}

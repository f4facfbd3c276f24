// Stand-in for the rich-edit model's StyleCollectionBase: a document's styles of one kind, found by name.
using System.Collections.Generic;
namespace DevExpress.XtraRichEdit.Model {
	public class StyleCollectionBase<T> : List<T> where T : StyleBase {
		public int GetStyleIndexByName(string styleName) { return FindIndex(s => s.StyleName == styleName); }
		public void RemoveLastStyle() { RemoveAt(Count - 1); }
	}
}

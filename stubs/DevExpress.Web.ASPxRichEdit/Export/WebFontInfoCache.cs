// Stand-in for the web rich edit's WebFontInfoCache: the font names a document uses, by number.
using System.Collections;
using System.Collections.Generic;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public class WebFontInfoCache {
		readonly List<string> names = new List<string>();
		public int GetIndex(string fontName) {
			int index = names.IndexOf(fontName ?? string.Empty);
			if (index < 0) { names.Add(fontName ?? string.Empty); index = names.Count - 1; }
			return index;
		}
		public string GetName(int index) { return index >= 0 && index < names.Count ? names[index] : null; }
		public ArrayList ToArrayList() { return new ArrayList(names); }
	}
}

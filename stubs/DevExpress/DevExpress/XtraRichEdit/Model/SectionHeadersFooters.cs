// Stand-in for the rich-edit model's SectionHeadersFooters: which of the document's headers (or footers) a section uses for each kind of page.
using System.Collections.Generic;
using DevExpress.Utils;
namespace DevExpress.XtraRichEdit.Model {
	public class SectionHeadersFooters<TObject, TIndex> where TObject : SectionHeaderFooterBase where TIndex : struct, IConvertToInt<TIndex> {
		readonly Dictionary<HeaderFooterType, TIndex> indexes = new Dictionary<HeaderFooterType, TIndex>();
		public void SetObjectIndex(HeaderFooterType type, TIndex index) { indexes[type] = index; }
		public bool TryGetObjectIndex(HeaderFooterType type, out TIndex index) { return indexes.TryGetValue(type, out index); }
	}
}

// Stand-in for the rich-edit model's SectionCollection: the document's sections, by number.
using System.Collections.Generic;
namespace DevExpress.XtraRichEdit.Model {
	public class SectionCollection : List<Section> {
		public Section this[SectionIndex index] { get { return this[index.ToInt()]; } }
	}
}

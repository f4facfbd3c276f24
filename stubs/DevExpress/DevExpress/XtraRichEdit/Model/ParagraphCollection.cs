// Stand-in for the rich-edit model's ParagraphCollection: the paragraphs of a piece table, by number.
using System.Collections.Generic;
namespace DevExpress.XtraRichEdit.Model {
	public class ParagraphCollection : List<Paragraph> {
		public Paragraph this[ParagraphIndex index] { get { return this[index.ToInt()]; } }
	}
}

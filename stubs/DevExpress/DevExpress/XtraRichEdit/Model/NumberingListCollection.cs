// Stand-in for the rich-edit model's NumberingListCollection: the document's lists, by number.
using System.Collections.Generic;
namespace DevExpress.XtraRichEdit.Model {
	public class NumberingListCollection : List<NumberingList> {
		public NumberingList this[NumberingListIndex index] { get { return this[index.ToInt()]; } }
	}
}

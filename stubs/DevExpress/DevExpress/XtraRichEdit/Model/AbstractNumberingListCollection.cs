// Stand-in for the rich-edit model's AbstractNumberingListCollection: the document's list templates.
using System.Collections.Generic;
namespace DevExpress.XtraRichEdit.Model {
	public class AbstractNumberingListCollection : List<AbstractNumberingList> { }
}

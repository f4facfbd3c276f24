// Stand-in for the rich-edit model's TextRunCollection: runs of a piece table, in order.
using System.Collections.Generic;
namespace DevExpress.XtraRichEdit.Model {
	public class TextRunCollection : List<TextRunBase> { }
}

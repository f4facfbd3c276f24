// Stand-in for the rich-edit model's ListLevelCollection: the levels of a list template.
using System.Collections.Generic;
namespace DevExpress.XtraRichEdit.Model {
	public class ListLevelCollection : List<ListLevel> { }
}

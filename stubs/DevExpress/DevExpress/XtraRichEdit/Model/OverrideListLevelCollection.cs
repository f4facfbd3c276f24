// Stand-in for the rich-edit model's OverrideListLevelCollection: the levels of a list.
using System.Collections.Generic;
namespace DevExpress.XtraRichEdit.Model {
	public class OverrideListLevelCollection : List<IOverrideListLevel>, IOverrideListLevelCollection { }
}

// Stand-in for the rich-edit model's OverrideListLevel: a list level with formatting of its own.
namespace DevExpress.XtraRichEdit.Model {
	public class OverrideListLevel : ListLevel, IOverrideListLevel {
		public OverrideListLevel(DocumentModel documentModel) : base(documentModel) { }
	}
}

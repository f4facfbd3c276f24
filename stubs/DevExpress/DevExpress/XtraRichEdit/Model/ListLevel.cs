// Stand-in for the rich-edit model's ListLevel: a list template level with its formatting.
namespace DevExpress.XtraRichEdit.Model {
	public class ListLevel {
		public ListLevel(DocumentModel documentModel) {
			DocumentModel = documentModel;
			CharacterProperties = new CharacterProperties();
			ParagraphProperties = new ParagraphProperties();
			ListLevelProperties = new ListLevelProperties();
		}
		public DocumentModel DocumentModel { get; private set; }
		public CharacterProperties CharacterProperties { get; private set; }
		public ParagraphProperties ParagraphProperties { get; private set; }
		public ListLevelProperties ListLevelProperties { get; private set; }
	}
}

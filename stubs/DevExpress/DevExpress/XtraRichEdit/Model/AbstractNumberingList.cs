// Stand-in for the rich-edit model's AbstractNumberingList: a list template: nine levels, an id, and a deleted mark.
namespace DevExpress.XtraRichEdit.Model {
	public class AbstractNumberingList {
		public const int LevelCount = 9;
		readonly ListLevelCollection levels = new ListLevelCollection();
		public AbstractNumberingList(DocumentModel documentModel) {
			DocumentModel = documentModel;
			for (int i = 0; i < LevelCount; i++) levels.Add(new ListLevel(documentModel));
		}
		public DocumentModel DocumentModel { get; private set; }
		public int Id { get; private set; }
		public bool Deleted { get; set; }
		public ListLevelCollection Levels { get { return levels; } }
		public void SetId(int id) { Id = id; }
		public void SetLevel(int levelIndex, ListLevel level) { levels[levelIndex] = level; }
	}
}

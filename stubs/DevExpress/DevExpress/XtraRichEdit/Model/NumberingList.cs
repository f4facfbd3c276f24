// Stand-in for the rich-edit model's NumberingList: a list: its template and its nine levels.
namespace DevExpress.XtraRichEdit.Model {
	public class NumberingList {
		readonly OverrideListLevelCollection levels = new OverrideListLevelCollection();
		public NumberingList(DocumentModel documentModel, AbstractNumberingListIndex abstractNumberingListIndex) {
			DocumentModel = documentModel;
			AbstractNumberingListIndex = abstractNumberingListIndex;
			for (int i = 0; i < AbstractNumberingList.LevelCount; i++) levels.Add(new NumberingListReferenceLevel(this, i));
		}
		public DocumentModel DocumentModel { get; private set; }
		public AbstractNumberingListIndex AbstractNumberingListIndex { get; private set; }
		public int Id { get; private set; }
		public IOverrideListLevelCollection Levels { get { return levels; } }
		public void SetId(int id) { Id = id; }
		public void SetLevel(int levelIndex, IOverrideListLevel level) { levels[levelIndex] = level; }
	}
}

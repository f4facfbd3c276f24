// Stand-in for the rich-edit model's NumberingListReferenceLevel: a list level that uses its template's level, maybe from a new start number.
namespace DevExpress.XtraRichEdit.Model {
	public class NumberingListReferenceLevel : IOverrideListLevel {
		public NumberingListReferenceLevel(NumberingList owner, int level) { Owner = owner; Level = level; }
		public NumberingList Owner { get; private set; }
		public int Level { get; private set; }
		public bool OverrideStart { get; private set; }
		public int NewStart { get; set; }
		public void SetOverrideStart(bool value) { OverrideStart = value; }
	}
}

// Stand-in for the rich-edit model's CharacterFormattingBase: a copy of character formatting that is being changed.
namespace DevExpress.XtraRichEdit.Model {
	public class CharacterFormattingBase {
		public CharacterFormattingBase(CharacterFormattingInfo info) { Info = info; }
		public CharacterFormattingInfo Info { get; private set; }
	}
}

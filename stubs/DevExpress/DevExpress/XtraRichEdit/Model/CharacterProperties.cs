// Stand-in for the rich-edit model's CharacterProperties: the character formatting of a run, style or list level.
namespace DevExpress.XtraRichEdit.Model {
	public class CharacterProperties {
		public CharacterProperties() { Info = new CharacterFormattingInfo(); }
		public CharacterFormattingInfo Info { get; private set; }
		public CharacterFormattingBase GetInfoForModification() { return new CharacterFormattingBase(Info.Clone()); }
		public void ReplaceInfo(CharacterFormattingBase newInfo, DocumentModelChangeActions changeActions) { Info = newInfo.Info; }
	}
}

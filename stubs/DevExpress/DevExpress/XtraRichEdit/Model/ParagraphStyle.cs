// Stand-in for the rich-edit model's ParagraphStyle: a named paragraph and character formatting.
namespace DevExpress.XtraRichEdit.Model {
	public class ParagraphStyle : StyleBase {
		public ParagraphStyle(DocumentModel documentModel, string styleName) : base(documentModel, styleName) {
			CharacterProperties = new CharacterProperties();
			ParagraphProperties = new ParagraphProperties();
		}
		public CharacterProperties CharacterProperties { get; private set; }
		public ParagraphProperties ParagraphProperties { get; private set; }
		public CharacterStyle LinkedStyle { get; set; }
		public CharacterProperties GetMergedWithDefaultCharacterProperties() {
			CharacterProperties merged = new CharacterProperties();
			merged.ReplaceInfo(new CharacterFormattingBase(CharacterProperties.Info.MergeWith(DocumentModel.DefaultCharacterProperties.Info)), DocumentModelChangeActions.None);
			return merged;
		}
		public int Copy(DocumentModel target) {
			int index = target.ParagraphStyles.GetStyleIndexByName(StyleName);
			if (index >= 0) return index;
			ParagraphStyle copy = new ParagraphStyle(target, StyleName);
			copy.CharacterProperties.ReplaceInfo(new CharacterFormattingBase(CharacterProperties.Info.Clone()), DocumentModelChangeActions.None);
			copy.ParagraphProperties.ReplaceInfo(new ParagraphFormattingBase(ParagraphProperties.Info.Clone()), DocumentModelChangeActions.None);
			target.ParagraphStyles.Add(copy);
			return target.ParagraphStyles.Count - 1;
		}
	}
}

// Stand-in for the rich-edit model's CharacterStyle: a named character formatting, maybe linked to a paragraph style.
namespace DevExpress.XtraRichEdit.Model {
	public class CharacterStyle : StyleBase {
		public CharacterStyle(DocumentModel documentModel, string styleName) : base(documentModel, styleName) { CharacterProperties = new CharacterProperties(); }
		public CharacterProperties CharacterProperties { get; private set; }
		public ParagraphStyle LinkedStyle { get; set; }
		public bool HasLinkedStyle { get { return LinkedStyle != null; } }
		public CharacterProperties GetMergedWithDefaultCharacterProperties() {
			CharacterProperties merged = new CharacterProperties();
			merged.ReplaceInfo(new CharacterFormattingBase(CharacterProperties.Info.MergeWith(DocumentModel.DefaultCharacterProperties.Info)), DocumentModelChangeActions.None);
			return merged;
		}
		public int Copy(DocumentModel target) {
			int index = target.CharacterStyles.GetStyleIndexByName(StyleName);
			if (index >= 0) return index;
			CharacterStyle copy = new CharacterStyle(target, StyleName);
			copy.CharacterProperties.ReplaceInfo(new CharacterFormattingBase(CharacterProperties.Info.Clone()), DocumentModelChangeActions.None);
			target.CharacterStyles.Add(copy);
			return target.CharacterStyles.Count - 1;
		}
	}
}

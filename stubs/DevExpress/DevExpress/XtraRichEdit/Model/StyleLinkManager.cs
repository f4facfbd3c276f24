// Stand-in for the rich-edit model's StyleLinkManager: links a paragraph style with its character style.
namespace DevExpress.XtraRichEdit.Model {
	public class StyleLinkManager {
		public void CreateLink(ParagraphStyle paragraphStyle, CharacterStyle characterStyle) {
			paragraphStyle.LinkedStyle = characterStyle;
			characterStyle.LinkedStyle = paragraphStyle;
		}
	}
}

// Stand-in for the rich-edit model's TextRunBase: a piece of a paragraph's content.
namespace DevExpress.XtraRichEdit.Model {
	public abstract class TextRunBase {
		public Paragraph Paragraph { get; internal set; }
		public abstract string Text { get; }
		public int Length { get { return Text.Length; } }
		public DocumentLogPosition Start { get; internal set; }
		public int CharacterStyleIndex { get; set; }
		public CharacterProperties CharacterProperties { get; } = new CharacterProperties();
	}
}

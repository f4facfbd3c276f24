// Stand-in for the rich-edit model's TextRun: a piece of text, or the shown result of a field.
namespace DevExpress.XtraRichEdit.Model {
	public class TextRun : TextRunBase {
		string text;
		public TextRun(string text) { this.text = text ?? string.Empty; }
		public TextRun(Field field) : this(field.Result) { Field = field; }
		// The field whose result this run shows; null for plain text.
		public Field Field { get; private set; }
		public override string Text { get { return Field != null ? Field.DisplayText : text; } }
	}
}

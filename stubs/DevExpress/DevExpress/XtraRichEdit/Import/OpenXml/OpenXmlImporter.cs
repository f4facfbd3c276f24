// Stand-in for a .docx reader (through DocumentFormat.OpenXml): every paragraph of the body (table cells included), its text with bold/italic/underline and size, and its simple and complex fields.
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DevExpress.XtraRichEdit.Model;
using W = DocumentFormat.OpenXml.Wordprocessing;
namespace DevExpress.XtraRichEdit.Import.OpenXml {
	public static class OpenXmlImporter {
		public static void Import(DocumentModel model, Stream stream) {
			PieceTable pieceTable = model.MainPieceTable;
			using (WordprocessingDocument document = WordprocessingDocument.Open(stream, false)) {
				W.Body body = document.MainDocumentPart != null && document.MainDocumentPart.Document != null ? document.MainDocumentPart.Document.Body : null;
				if (body == null) return;
				bool first = true;
				foreach (W.Paragraph source in body.Descendants<W.Paragraph>()) {
					Paragraph paragraph = first ? pieceTable.Paragraphs[0] : pieceTable.AddParagraph();
					first = false;
					StringBuilder code = null, result = null;
					int depth = 0;
					bool inResult = false;
					foreach (OpenXmlElement element in source.Descendants()) {
						W.SimpleField simpleField = element as W.SimpleField;
						if (simpleField != null) {
							paragraph.AddRun(new TextRun(new Field(pieceTable, simpleField.Instruction != null ? simpleField.Instruction.Value : "", simpleField.InnerText)));
							continue;
						}
						if (element.Ancestors<W.SimpleField>().Any()) continue;
						W.FieldChar fieldChar = element as W.FieldChar;
						if (fieldChar != null && fieldChar.FieldCharType != null) {
							W.FieldCharValues type = fieldChar.FieldCharType.Value;
							if (type == W.FieldCharValues.Begin && ++depth == 1) { code = new StringBuilder(); result = new StringBuilder(); inResult = false; }
							else if (type == W.FieldCharValues.Separate && depth == 1) inResult = true;
							else if (type == W.FieldCharValues.End && depth > 0 && --depth == 0) paragraph.AddRun(new TextRun(new Field(pieceTable, code.ToString(), result.ToString())));
							continue;
						}
						string text = element is W.FieldCode ? ((W.FieldCode)element).Text : element is W.Text ? ((W.Text)element).Text
							: element is W.TabChar ? "\t" : element is W.Break ? "\v" : null;
						if (text == null) continue;
						if (depth > 0) {
							if (depth == 1 && (element is W.FieldCode) != inResult) (inResult ? result : code).Append(text);
							continue;
						}
						if (element is W.FieldCode) continue;
						TextRun run = new TextRun(text);
						W.RunProperties properties = element.Parent is W.Run ? ((W.Run)element.Parent).RunProperties : null;
						if (properties != null) {
							CharacterFormattingInfo info = run.CharacterProperties.Info;
							info.FontBold = IsOn(properties.Bold);
							info.FontItalic = IsOn(properties.Italic);
							info.FontUnderline = properties.Underline != null && properties.Underline.Val != null && properties.Underline.Val.Value != W.UnderlineValues.None;
							int size;
							if (properties.FontSize != null && int.TryParse(properties.FontSize.Val, out size)) info.DoubleFontSize = size;
						}
						paragraph.AddRun(run);
					}
				}
			}
		}
		static bool IsOn(W.OnOffType value) { return value != null && (value.Val == null || value.Val.Value); }
	}
}

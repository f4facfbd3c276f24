// Stand-in for a .docx writer (through DocumentFormat.OpenXml): paragraphs, text with bold/italic/underline and size, and fields as simple fields with their result.
using System.IO;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DevExpress.XtraRichEdit.Model;
using W = DocumentFormat.OpenXml.Wordprocessing;
namespace DevExpress.XtraRichEdit.Export.OpenXml {
	public static class OpenXmlExporter {
		public static void Export(DocumentModel model, Stream stream) {
			MemoryStream package = new MemoryStream();
			using (WordprocessingDocument document = WordprocessingDocument.Create(package, WordprocessingDocumentType.Document)) {
				MainDocumentPart main = document.AddMainDocumentPart();
				W.Body body = new W.Body();
				foreach (Paragraph paragraph in model.MainPieceTable.Paragraphs) {
					W.Paragraph target = new W.Paragraph();
					foreach (TextRunBase run in paragraph.Runs) {
						TextRun textRun = run as TextRun;
						if (textRun == null) continue;
						if (textRun.Field != null)
							target.Append(new W.SimpleField(CreateRun(textRun.Field.Result, run.CharacterProperties.Info)) { Instruction = " " + textRun.Field.CodeText + " " });
						else target.Append(CreateRun(textRun.Text, run.CharacterProperties.Info));
					}
					body.Append(target);
				}
				main.Document = new W.Document(body);
			}
			package.Position = 0;
			package.CopyTo(stream);
		}
		static W.Run CreateRun(string text, CharacterFormattingInfo info) {
			W.Run run = new W.Run();
			if (info.FontBold || info.FontItalic || info.FontUnderline || info.DoubleFontSize > 0) {
				W.RunProperties properties = new W.RunProperties();
				if (info.FontBold) properties.Append(new W.Bold());
				if (info.FontItalic) properties.Append(new W.Italic());
				if (info.FontUnderline) properties.Append(new W.Underline { Val = W.UnderlineValues.Single });
				if (info.DoubleFontSize > 0) properties.Append(new W.FontSize { Val = info.DoubleFontSize.ToString() });
				run.Append(properties);
			}
			string[] parts = Regex.Split(text, "([\\t\\v\\f])");
			foreach (string part in parts) {
				if (part == "\t") run.Append(new W.TabChar());
				else if (part == "\f") run.Append(new W.Break { Type = W.BreakValues.Page });
				else if (part == "\v") run.Append(new W.Break());
				else if (part.Length > 0) run.Append(new W.Text(part) { Space = SpaceProcessingModeValues.Preserve });
			}
			return run;
		}
	}
}

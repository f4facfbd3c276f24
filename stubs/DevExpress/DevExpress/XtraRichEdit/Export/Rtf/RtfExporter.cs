// Stand-in for an RTF writer: paragraphs, text with bold/italic/underline and size, and fields with their code and result.
using System.Text;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.XtraRichEdit.Export.Rtf {
	public static class RtfExporter {
		public static string Export(DocumentModel model) {
			CharacterFormattingInfo defaults = model.DefaultCharacterProperties.Info;
			StringBuilder rtf = new StringBuilder();
			rtf.Append("{\\rtf1\\ansi\\ansicpg1252\\deff0\\uc1{\\fonttbl{\\f0 ").Append(Escape(defaults.FontName)).Append(";}}\r\n");
			rtf.Append("\\pard\\plain\\f0\\fs").Append(defaults.DoubleFontSize > 0 ? defaults.DoubleFontSize : 22).Append(' ');
			ParagraphCollection paragraphs = model.MainPieceTable.Paragraphs;
			for (int p = 0; p < paragraphs.Count; p++) {
				if (p > 0) rtf.Append("\\par\r\n");
				foreach (TextRunBase run in paragraphs[p].Runs) {
					TextRun textRun = run as TextRun;
					if (textRun == null) continue;
					if (textRun.Field != null) {
						rtf.Append("{\\field{\\*\\fldinst  ").Append(Escape(textRun.Field.CodeText)).Append(" }{\\fldrslt ").Append(Escape(textRun.Field.Result)).Append("}}");
						continue;
					}
					CharacterFormattingInfo info = run.CharacterProperties.Info;
					rtf.Append('{');
					if (info.FontBold) rtf.Append("\\b");
					if (info.FontItalic) rtf.Append("\\i");
					if (info.FontUnderline) rtf.Append("\\ul");
					if (info.DoubleFontSize > 0) rtf.Append("\\fs").Append(info.DoubleFontSize);
					rtf.Append(' ').Append(Escape(textRun.Text)).Append('}');
				}
			}
			return rtf.Append("\\par\r\n}").ToString();
		}
		static string Escape(string text) {
			StringBuilder result = new StringBuilder();
			foreach (char c in text ?? string.Empty) {
				if (c == '\\' || c == '{' || c == '}') result.Append('\\').Append(c);
				else if (c == '\t') result.Append("\\tab ");
				else if (c == '\v') result.Append("\\line ");
				else if (c == '\f') result.Append("\\page ");
				else if (c > 127) result.Append("\\u").Append((short)c).Append('?');
				else result.Append(c);
			}
			return result.ToString();
		}
	}
}

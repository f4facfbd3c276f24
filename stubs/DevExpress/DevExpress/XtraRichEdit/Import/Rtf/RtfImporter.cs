// Stand-in for an RTF reader: paragraphs, text, bold/italic/underline and size, and fields ({\field{\*\fldinst ...}{\fldrslt ...}}); tables, pictures, headers and other destinations are skipped.
using System;
using System.Collections.Generic;
using System.Text;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.XtraRichEdit.Import.Rtf {
	public static class RtfImporter {
		static readonly HashSet<string> SkippedDestinations = new HashSet<string> {
			"fonttbl", "colortbl", "stylesheet", "info", "pict", "header", "headerl", "headerr", "headerf", "footer", "footerl", "footerr", "footerf",
			"listtable", "listoverridetable", "object", "nonshppict", "themedata", "colorschememapping", "datastore", "latentstyles", "footnote", "annotation" };
		static readonly Dictionary<string, string> Characters = new Dictionary<string, string> {
			{ "tab", "\t" }, { "line", "\v" }, { "emdash", "\u2014" }, { "endash", "\u2013" }, { "lquote", "\u2018" }, { "rquote", "\u2019" },
			{ "ldblquote", "\u201C" }, { "rdblquote", "\u201D" }, { "bullet", "\u2022" }, { "~", "\u00A0" }, { "_", "-" } };
		class FieldParts { public StringBuilder Code = new StringBuilder(); public StringBuilder Result = new StringBuilder(); }
		class State {
			public bool Skip, Bold, Italic, Underline, OwnsField;
			public int FontSize, UcSkip = 1, FieldPart;
			public FieldParts Field;
			public State Copy() { State copy = (State)MemberwiseClone(); copy.OwnsField = false; return copy; }
		}
		public static void Import(DocumentModel model, string rtf) {
			PieceTable pieceTable = model.MainPieceTable;
			Paragraph paragraph = pieceTable.Paragraphs[0];
			Stack<State> stack = new Stack<State>();
			State state = new State();
			StringBuilder text = new StringBuilder();
			State textFormat = state;
			Encoding codePage = Encoding.GetEncoding(1252);
			bool star = false;
			int skipChars = 0;
			Action flush = () => {
				if (text.Length == 0) return;
				TextRun run = new TextRun(text.ToString());
				run.CharacterProperties.Info.FontBold = textFormat.Bold;
				run.CharacterProperties.Info.FontItalic = textFormat.Italic;
				run.CharacterProperties.Info.FontUnderline = textFormat.Underline;
				run.CharacterProperties.Info.DoubleFontSize = textFormat.FontSize;
				paragraph.AddRun(run);
				text.Clear();
			};
			Action<string> emit = s => {
				if (skipChars > 0) { skipChars--; return; }
				if (state.Skip) return;
				if (state.Field != null) {
					if (state.FieldPart == 1) state.Field.Code.Append(s);
					else if (state.FieldPart == 2) state.Field.Result.Append(s);
					return;
				}
				if (text.Length > 0 && (textFormat.Bold != state.Bold || textFormat.Italic != state.Italic || textFormat.Underline != state.Underline || textFormat.FontSize != state.FontSize)) flush();
				if (text.Length == 0) textFormat = state.Copy();
				text.Append(s);
			};
			for (int i = 0; i < rtf.Length; i++) {
				char c = rtf[i];
				if (c == '{') { stack.Push(state); state = state.Copy(); star = false; }
				else if (c == '}') {
					if (state.OwnsField && !stack.Peek().Skip) {
						flush();
						paragraph.AddRun(new TextRun(new Field(pieceTable, state.Field.Code.ToString(), state.Field.Result.ToString())));
					}
					if (stack.Count > 0) state = stack.Pop();
				}
				else if (c == '\\' && i + 1 < rtf.Length) {
					char next = rtf[++i];
					if (char.IsLetter(next)) {
						int start = i;
						while (i < rtf.Length && char.IsLetter(rtf[i])) i++;
						string word = rtf.Substring(start, i - start);
						int paramStart = i;
						if (i < rtf.Length && (rtf[i] == '-' || char.IsDigit(rtf[i]))) { i++; while (i < rtf.Length && char.IsDigit(rtf[i])) i++; }
						int? param = i > paramStart ? int.Parse(rtf.Substring(paramStart, i - paramStart)) : (int?)null;
						if (i >= rtf.Length || rtf[i] != ' ') i--;
						bool starred = star;
						star = false;
						string character;
						if (word == "fldinst" && state.Field != null) state.FieldPart = 1;
						else if (word == "fldrslt" && state.Field != null) state.FieldPart = 2;
						else if (starred || SkippedDestinations.Contains(word)) state.Skip = true;
						else if (word == "field") { state.Field = new FieldParts(); state.OwnsField = true; }
						else if (word == "par" && state.Field == null && !state.Skip) { flush(); paragraph = pieceTable.AddParagraph(); }
						else if (word == "plain") { state.Bold = state.Italic = state.Underline = false; state.FontSize = 0; }
						else if (word == "b") state.Bold = param != 0;
						else if (word == "i") state.Italic = param != 0;
						else if (word == "ul") state.Underline = param != 0;
						else if (word == "ulnone") state.Underline = false;
						else if (word == "fs" && param.HasValue) state.FontSize = param.Value;
						else if (word == "ansicpg" && param.HasValue) codePage = Encoding.GetEncoding(param.Value);
						else if (word == "uc" && param.HasValue) state.UcSkip = param.Value;
						else if (word == "u" && param.HasValue) { emit(((char)(param.Value < 0 ? param.Value + 65536 : param.Value)).ToString()); skipChars = state.UcSkip; }
						else if (Characters.TryGetValue(word, out character)) emit(character);
					}
					else if (next == '*') star = true;
					else if (next == '\'' && i + 2 < rtf.Length) { emit(codePage.GetString(new[] { Convert.ToByte(rtf.Substring(i + 1, 2), 16) })); i += 2; }
					else if (next == '\r' || next == '\n') { if (state.Field == null && !state.Skip) { flush(); paragraph = pieceTable.AddParagraph(); } }
					else if (next == '~' || next == '_') emit(Characters[next.ToString()]);
					else if (next != '-') emit(next.ToString());
				}
				else if (c != '\r' && c != '\n') emit(c.ToString());
			}
			flush();
			if (pieceTable.Paragraphs.Count > 1 && paragraph.Runs.Count == 0) {
				pieceTable.Paragraphs.Remove(paragraph);
				pieceTable.UpdatePositions();
			}
		}
	}
}

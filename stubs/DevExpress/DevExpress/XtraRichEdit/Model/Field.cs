// Stand-in for the rich-edit model's Field: a field: its code (e.g. "MERGEFIELD Name") and its last result, with the code shown or not.
using System.Text.RegularExpressions;
namespace DevExpress.XtraRichEdit.Model {
	public class Field {
		public Field(PieceTable pieceTable, string code, string result) {
			PieceTable = pieceTable;
			CodeText = (code ?? string.Empty).Trim();
			Result = result ?? string.Empty;
			Code = new FieldInterval();
		}
		public PieceTable PieceTable { get; private set; }
		public int Index { get; set; }
		public string CodeText { get; private set; }
		public string Result { get; set; }
		public FieldInterval Code { get; private set; }
		public bool ShowCode { get; set; }
		public string DisplayText { get { return ShowCode ? "{ " + CodeText + " }" : Result; } }
		// The name a MERGEFIELD code names ("MERGEFIELD  \"First Name\" \\* MERGEFORMAT" gives First Name), or null for other fields.
		public string MergeFieldName {
			get {
				Match match = Regex.Match(CodeText, "^MERGEFIELD\\s+(\"(?<name>[^\"]*)\"|(?<name>[^\\s\\\\]+))", RegexOptions.IgnoreCase);
				return match.Success ? match.Groups["name"].Value : null;
			}
		}
	}
}

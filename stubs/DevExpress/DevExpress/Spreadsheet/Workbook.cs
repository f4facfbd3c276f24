// Stand-in for DevExpress.Spreadsheet.Workbook: a spreadsheet loaded from a file: an .xlsx workbook (each sheet's cells
// as text, through DocumentFormat.OpenXml) or a CSV file (one sheet; quoted fields may hold commas, quotes and line
// breaks). Binary .xls workbooks are refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml.Packaging;
using X = DocumentFormat.OpenXml.Spreadsheet;
namespace DevExpress.Spreadsheet {
	public class Workbook : IDisposable {
		public WorksheetCollection Worksheets { get; } = new WorksheetCollection();
		public void Dispose() { }
		public bool LoadDocument(string fileName, DocumentFormat format) {
			using (FileStream stream = File.OpenRead(fileName)) return LoadDocument(stream, format);
		}
		public bool LoadDocument(Stream stream, DocumentFormat format) {
			Worksheets.Clear();
			switch (format) {
				case DocumentFormat.Csv:
					using (var reader = new StreamReader(stream, Encoding.UTF8, true)) Worksheets.Add(new Worksheet("Sheet1", ReadCsv(reader.ReadToEnd())));
					return true;
				case DocumentFormat.Xlsx: ReadXlsx(stream); return true;
				default: throw new NotSupportedException("Only .xlsx workbooks and CSV files can be read here, not " + format + ".");
			}
		}
		static List<List<string>> ReadCsv(string text) {
			var rows = new List<List<string>>();
			var row = new List<string>();
			var field = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < text.Length; i++) {
				char c = text[i];
				if (quoted) {
					if (c == '"' && i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
					else if (c == '"') quoted = false;
					else field.Append(c);
				} else if (c == '"') quoted = true;
				else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
				else if (c == '\r' || c == '\n') {
					if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
					row.Add(field.ToString()); field.Clear(); rows.Add(row); row = new List<string>();
				} else field.Append(c);
			}
			if (field.Length > 0 || row.Count > 0) { row.Add(field.ToString()); rows.Add(row); }
			return rows;
		}
		void ReadXlsx(Stream stream) {
			using (SpreadsheetDocument document = SpreadsheetDocument.Open(stream, false)) {
				WorkbookPart workbook = document.WorkbookPart;
				List<string> shared = workbook.SharedStringTablePart?.SharedStringTable.Elements<X.SharedStringItem>().Select(s => s.InnerText).ToList() ?? new List<string>();
				foreach (X.Sheet sheet in workbook.Workbook.Sheets.Elements<X.Sheet>()) {
					var part = (WorksheetPart)workbook.GetPartById(sheet.Id);
					var rows = new List<List<string>>();
					foreach (X.Row row in part.Worksheet.Descendants<X.Row>()) {
						int r = row.RowIndex != null ? (int)row.RowIndex.Value - 1 : rows.Count;
						while (rows.Count <= r) rows.Add(new List<string>());
						foreach (X.Cell cell in row.Elements<X.Cell>()) {
							int c = cell.CellReference != null ? ColumnIndex(cell.CellReference.Value) : rows[r].Count;
							while (rows[r].Count <= c) rows[r].Add("");
							string value = cell.CellValue?.Text ?? cell.InlineString?.InnerText ?? "";
							if (cell.DataType != null && cell.DataType.Value == X.CellValues.SharedString) value = shared[int.Parse(value)];
							rows[r][c] = value;
						}
					}
					Worksheets.Add(new Worksheet(sheet.Name, rows));
				}
			}
		}
		static int ColumnIndex(string reference) {
			int index = 0;
			foreach (char ch in reference.TakeWhile(char.IsLetter)) index = index * 26 + (char.ToUpperInvariant(ch) - 'A' + 1);
			return index - 1;
		}
	}
}

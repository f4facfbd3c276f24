// Stand-in for DevExpress.Web.ASPxGridViewExporter: writes the rows of the grid named GridViewID (as the grid shows them;
// RenderBrick may change each cell's text) to the response as an .xlsx workbook (through DocumentFormat.OpenXml) or a
// CSV file, and ends the response.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using DevExpress.XtraPrinting;
using X = DocumentFormat.OpenXml.Spreadsheet;
namespace DevExpress.Web {
	public class ASPxGridViewExporter : ASPxWebControl {
		public string GridViewID { get; set; }
		public event ASPxGridViewExportRenderingEventHandler RenderBrick;
		protected override void Render(HtmlTextWriter writer) { }

		ASPxGridView Grid {
			get {
				for (Control container = NamingContainer; container != null; container = container.NamingContainer) {
					ASPxGridView grid = container.FindControl(GridViewID) as ASPxGridView;
					if (grid != null) return grid;
				}
				throw new InvalidOperationException("No grid named '" + GridViewID + "'.");
			}
		}
		/// <summary>The header and rows, each cell's text after RenderBrick.</summary>
		public List<string[]> GetCells(TextExportMode mode) {
			ASPxGridView grid = Grid;
			List<GridViewDataColumn> columns = grid.VisibleDataColumns;
			var cells = new List<string[]> { columns.Select(c => Cell(c, GridViewRowType.Header, -1, c.Caption ?? c.FieldName, c.Caption ?? c.FieldName)).ToArray() };
			foreach (int i in grid.FilteredRowIndexes()) {
				object row = grid.GetRow(i);
				cells.Add(columns.Select(c => {
					object value = grid.CellValue(c, row, i);
					return Cell(c, GridViewRowType.Data, i, value, mode == TextExportMode.Text ? grid.CellText(c, row, i) : Convert.ToString(value));
				}).ToArray());
			}
			return cells;
		}
		string Cell(GridViewDataColumn column, GridViewRowType rowType, int visibleIndex, object value, string text) {
			var e = new ASPxGridViewExportRenderingEventArgs(column, rowType, visibleIndex, value, text);
			RenderBrick?.Invoke(this, e);
			return e.Text;
		}
		public void WriteCsvToResponse(string fileName, bool saveAsFile, CsvExportOptionsEx exportOptions) {
			string separator = exportOptions?.Separator ?? ",";
			var csv = new StringBuilder();
			foreach (string[] row in GetCells(exportOptions?.TextExportMode ?? TextExportMode.Text))
				csv.Append(string.Join(separator, row.Select(c => (c ?? "").IndexOfAny(new[] { '"', '\n', '\r', separator[0] }) >= 0 ? "\"" + c.Replace("\"", "\"\"") + "\"" : c ?? ""))).Append("\r\n");
			Send(Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes(csv.ToString())).ToArray(), fileName, ".csv", "text/csv", saveAsFile);
		}
		public void WriteXlsxToResponse(string fileName, bool saveAsFile, XlsxExportOptionsEx exportOptions) {
			var stream = new MemoryStream();
			using (var document = global::DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Create(stream, global::DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook)) {
				var workbook = document.AddWorkbookPart();
				workbook.Workbook = new X.Workbook();
				var sheetPart = workbook.AddNewPart<global::DocumentFormat.OpenXml.Packaging.WorksheetPart>();
				var data = new X.SheetData();
				foreach (string[] row in GetCells(exportOptions?.TextExportMode ?? TextExportMode.Text)) {
					var line = new X.Row();
					foreach (string cell in row) line.Append(new X.Cell { DataType = X.CellValues.InlineString, InlineString = new X.InlineString(new X.Text(cell ?? "")) });
					data.Append(line);
				}
				sheetPart.Worksheet = new X.Worksheet(data);
				workbook.Workbook.AppendChild(new X.Sheets(new X.Sheet { Id = workbook.GetIdOfPart(sheetPart), SheetId = 1, Name = exportOptions?.SheetName ?? "Sheet1" }));
			}
			Send(stream.ToArray(), fileName, ".xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", saveAsFile);
		}
		static void Send(byte[] content, string fileName, string extension, string contentType, bool saveAsFile) {
			HttpResponse response = HttpContext.Current.Response;
			response.Clear();
			response.ContentType = contentType;
			response.AddHeader("Content-Disposition", (saveAsFile ? "attachment" : "inline") + "; filename=\"" + fileName + extension + "\"");
			response.BinaryWrite(content);
			response.End();
		}
	}
}

// Stand-in for DevExpress.XtraGrid.GridControl: a grid (a DataGridView inside the control, under a find panel shown on
// request) that shows its data source through its main view; it exports the main view's visible columns and rows as
// shown to .xlsx (through DocumentFormat.OpenXml) or CSV, and prints them through a print preview.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using X = DocumentFormat.OpenXml.Spreadsheet;
namespace DevExpress.XtraGrid {
	public class GridControl : Control, ISupportInitialize {
		public const int InvalidRowHandle = -2147483648;
		public const int AutoFilterRowHandle = -2147483646;
		readonly DataGridView grid = new DataGridView {
			Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
			SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, BackgroundColor = SystemColors.Window
		};
		readonly TextBox findBox = new TextBox { Dock = DockStyle.Top, Visible = false };
		object dataSource;
		BaseView mainView;
		int updates;
		public GridControl() {
			ViewCollection = new BaseViewCollection();
			LevelTree = new GridLevelNode();
			Controls.Add(grid);
			Controls.Add(findBox);
			findBox.TextChanged += (s, e) => { ColumnView view = mainView as ColumnView; if (view != null) view.FindFilterText = findBox.Text; };
			grid.CellFormatting += OnCellFormatting;
			grid.MouseDown += (s, e) => { View?.OnMouseDown(Translate(e)); if (e.Button == MouseButtons.Right) View?.OnPopupMenu(PointToClient(grid.PointToScreen(e.Location))); };
			grid.MouseUp += (s, e) => View?.OnMouseUp(Translate(e));
			grid.MouseMove += (s, e) => View?.OnMouseMove(Translate(e));
			grid.DoubleClick += (s, e) => View?.OnDoubleClick();
			grid.ColumnWidthChanged += (s, e) => { GridColumn column = Column(e.Column); if (column != null) ((ColumnView)mainView).OnColumnWidthChanged(column); };
		}
		internal DataGridView Grid { get { return grid; } }
		GridView View { get { return mainView as GridView; } }
		public BaseViewCollection ViewCollection { get; private set; }
		/// <summary>The detail levels (master-detail rows are not shown here).</summary>
		public GridLevelNode LevelTree { get; private set; }
		public BaseView MainView { get { return mainView; } set { mainView = value; Bind(); } }
		/// <summary>The view that has the focus: the main view.</summary>
		public BaseView FocusedView { get { return mainView; } }
		public object DataSource { get { return dataSource; } set { dataSource = value; Bind(); } }
		public IDXMenuManager MenuManager { get; set; }
		internal bool FindPanelVisible { get { return findBox.Visible; } set { findBox.Visible = value; if (!value) findBox.Text = ""; } }
		public void BeginUpdate() { updates++; }
		public void EndUpdate() {
			if (updates > 0) updates--;
			Bind();
		}
		public void RefreshDataSource() { Bind(); }
		public void ForceInitialize() { Bind(); }
		void Bind() {
			if (updates == 0 && mainView != null && mainView.GridControl == this) mainView.Bind();
		}
		void ISupportInitialize.BeginInit() { BeginUpdate(); }
		void ISupportInitialize.EndInit() { EndUpdate(); }
		MouseEventArgs Translate(MouseEventArgs e) {
			Point point = PointToClient(grid.PointToScreen(e.Location));
			return new MouseEventArgs(e.Button, e.Clicks, point.X, point.Y, e.Delta);
		}
		GridColumn Column(DataGridViewColumn shown) {
			ColumnView view = mainView as ColumnView;
			return view == null ? null : view.Columns.FirstOrDefault(c => c.Shown == shown);
		}
		void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
			ColumnView view = mainView as ColumnView;
			GridColumn column = Column(grid.Columns[e.ColumnIndex]);
			if (view == null || column == null || e.RowIndex < 0 || e.Value is bool) return;
			e.Value = view.GetDisplayText(column, e.RowIndex, e.Value);
			e.FormattingApplied = true;
		}
		// The visible columns of the main view in their order, and each row's cells as shown (or their values).
		List<GridColumn> ExportColumns() {
			ColumnView view = (ColumnView)mainView;
			return view.Columns.Where(c => c.Visible).OrderBy(c => c.Shown == null ? c.VisibleIndex : c.Shown.DisplayIndex).ToList();
		}
		IEnumerable<object[]> ExportRows(List<GridColumn> columns, bool asText) {
			ColumnView view = (ColumnView)mainView;
			for (int row = 0; row < view.DataRowCount; row++) {
				int handle = row;
				yield return columns.Select(c => {
					object value = view.GetRowCellValue(handle, c);
					return asText ? view.GetDisplayText(c, handle, value is DBNull ? null : value) : value is DBNull ? null : value;
				}).ToArray();
			}
		}
		public void ExportToXlsx(string filePath) { ExportToXlsx(filePath, new XlsxExportOptionsEx()); }
		public void ExportToXlsx(string filePath, XlsxExportOptionsEx options) {
			List<GridColumn> columns = ExportColumns();
			using (SpreadsheetDocument document = SpreadsheetDocument.Create(filePath, SpreadsheetDocumentType.Workbook)) {
				WorkbookPart workbook = document.AddWorkbookPart();
				workbook.Workbook = new X.Workbook();
				WorksheetPart sheet = workbook.AddNewPart<WorksheetPart>();
				X.SheetData data = new X.SheetData();
				sheet.Worksheet = new X.Worksheet(data);
				data.Append(Row(columns.Select(c => (object)c.Caption)));
				foreach (object[] cells in ExportRows(columns, options.TextExportMode == TextExportMode.Text)) data.Append(Row(cells));
				workbook.Workbook.AppendChild(new X.Sheets(new X.Sheet { Id = workbook.GetIdOfPart(sheet), SheetId = 1, Name = options.SheetName ?? "Sheet1" }));
				workbook.Workbook.Save();
			}
		}
		static X.Row Row(IEnumerable<object> values) {
			X.Row row = new X.Row();
			foreach (object value in values) {
				bool number = value is int || value is long || value is decimal || value is double || value is float || value is short;
				row.Append(number
					? new X.Cell { DataType = X.CellValues.Number, CellValue = new X.CellValue(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)) }
					: new X.Cell { DataType = X.CellValues.InlineString, InlineString = new X.InlineString(new X.Text(Convert.ToString(value) ?? "")) });
			}
			return row;
		}
		public void ExportToCsv(string filePath) { ExportToCsv(filePath, new CsvExportOptionsEx()); }
		public void ExportToCsv(string filePath, CsvExportOptionsEx options) {
			List<GridColumn> columns = ExportColumns();
			string separator = string.IsNullOrEmpty(options.Separator) ? "," : options.Separator;
			Func<object, string> quote = value => {
				string text = Convert.ToString(value) ?? "";
				return text.IndexOfAny((separator + "\"\r\n").ToCharArray()) >= 0 ? "\"" + text.Replace("\"", "\"\"") + "\"" : text;
			};
			StringBuilder csv = new StringBuilder();
			csv.Append(string.Join(separator, columns.Select(c => quote(c.Caption)))).Append("\r\n");
			foreach (object[] cells in ExportRows(columns, options.TextExportMode == TextExportMode.Text))
				csv.Append(string.Join(separator, cells.Select(quote))).Append("\r\n");
			File.WriteAllText(filePath, csv.ToString(), Encoding.UTF8);
		}
		internal void ShowPrintPreview() {
			List<GridColumn> columns = ExportColumns();
			List<object[]> rows = ExportRows(columns, true).ToList();
			PrintDocument document = new PrintDocument();
			int next = 0;
			document.BeginPrint += (s, e) => next = 0;
			document.PrintPage += (s, e) => {
				float y = e.MarginBounds.Top, width = e.MarginBounds.Width / (float)Math.Max(1, columns.Count);
				Action<IEnumerable<object>, Font> line = (cells, font) => {
					int i = 0;
					foreach (object cell in cells) e.Graphics.DrawString(Convert.ToString(cell), font, Brushes.Black, new RectangleF(e.MarginBounds.Left + width * i++, y, width, font.Height));
					y += font.Height + 2;
				};
				using (Font bold = new Font(Font, FontStyle.Bold)) line(columns.Select(c => (object)c.Caption), bold);
				while (next < rows.Count && y + Font.Height < e.MarginBounds.Bottom) line(rows[next++], Font);
				e.HasMorePages = next < rows.Count;
			};
			using (PrintPreviewDialog preview = new PrintPreviewDialog { Document = document }) preview.ShowDialog(FindForm());
		}
	}
}

// Stand-in for DevExpress.XtraPivotGrid.PivotGridControl: a cross table of its data source's rows: one row per value of
// the row-area field, one column per value of the column-area field (or one column), each cell the data-area field's
// summary (count, sum, minimum, maximum or average) over the rows that fall in it; shown in a DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.PivotGrid;
namespace DevExpress.XtraPivotGrid {
	public class PivotGridControl : Control {
		readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
		List<string> rowValues = new List<string>(), columnValues = new List<string>();
		double?[,] cells = new double?[0, 0];
		object dataSource;
		public PivotGridControl() {
			Fields = new PivotGridFieldCollection();
			Controls.Add(grid);
		}
		public PivotGridFieldCollection Fields { get; private set; }
		public object DataSource { get { return dataSource; } set { dataSource = value; RefreshData(); } }
		public int RowCount { get { return rowValues.Count; } }
		public int ColumnCount { get { return columnValues.Count; } }
		/// <summary>The value of the row-area (or column-area) field at a row (or column) of the table.</summary>
		public object GetFieldValue(PivotGridField field, int index) {
			List<string> values = field.Area == PivotArea.ColumnArea ? columnValues : rowValues;
			return index >= 0 && index < values.Count ? values[index] : null;
		}
		/// <summary>The summary of a cell, or null where no row falls in it.</summary>
		public object GetCellValue(int columnIndex, int rowIndex) { return cells[rowIndex, columnIndex]; }
		public void RefreshData() {
			PivotGridField rowField = Fields.FirstOrDefault(f => f.Visible && f.Area == PivotArea.RowArea);
			PivotGridField columnField = Fields.FirstOrDefault(f => f.Visible && f.Area == PivotArea.ColumnArea);
			PivotGridField dataField = Fields.FirstOrDefault(f => f.Visible && f.Area == PivotArea.DataArea);
			List<object> rows = Rows().ToList();
			Func<object, PivotGridField, string> read = (row, field) => field == null ? "" : Convert.ToString(Read(row, field.FieldName));
			rowValues = rows.Select(r => read(r, rowField)).Distinct().OrderBy(v => v).ToList();
			columnValues = columnField == null ? new List<string> { dataField == null ? "" : dataField.Caption ?? dataField.FieldName } : rows.Select(r => read(r, columnField)).Distinct().OrderBy(v => v).ToList();
			cells = new double?[rowValues.Count, columnValues.Count];
			for (int r = 0; r < rowValues.Count; r++)
				for (int c = 0; c < columnValues.Count; c++) {
					List<object> inCell = rows.Where(row => read(row, rowField) == rowValues[r] && (columnField == null || read(row, columnField) == columnValues[c])).ToList();
					cells[r, c] = inCell.Count == 0 ? (double?)null : Summarise(inCell, dataField);
				}
			Show(rowField);
		}
		static double Summarise(List<object> rows, PivotGridField field) {
			if (field == null || field.SummaryType == PivotSummaryType.Count) return rows.Count;
			List<double> numbers = new List<double>();
			foreach (object row in rows) {
				double number;
				if (double.TryParse(Convert.ToString(Read(row, field.FieldName)), out number)) numbers.Add(number);
			}
			if (numbers.Count == 0) return 0;
			switch (field.SummaryType) {
				case PivotSummaryType.Min: return numbers.Min();
				case PivotSummaryType.Max: return numbers.Max();
				case PivotSummaryType.Average: return numbers.Average();
				default: return numbers.Sum();
			}
		}
		IEnumerable<object> Rows() {
			IList list = dataSource as IList ?? ListBindingHelper.GetList(dataSource) as IList;
			if (list == null) yield break;
			foreach (object row in list) yield return row;
		}
		static object Read(object row, string field) {
			DataRow dataRow = row as DataRow ?? (row is DataRowView ? ((DataRowView)row).Row : null);
			if (dataRow != null) return dataRow.Table.Columns.Contains(field) ? dataRow[field] : null;
			PropertyDescriptor property = row == null ? null : TypeDescriptor.GetProperties(row).Find(field, true);
			return property == null ? null : property.GetValue(row);
		}
		void Show(PivotGridField rowField) {
			DataTable table = new DataTable();
			table.Columns.Add(rowField == null ? "" : rowField.Caption ?? rowField.FieldName);
			foreach (string column in columnValues) table.Columns.Add(table.Columns.Contains(column) ? column + " " : column);
			for (int r = 0; r < rowValues.Count; r++) {
				object[] values = new object[columnValues.Count + 1];
				values[0] = rowValues[r];
				for (int c = 0; c < columnValues.Count; c++) values[c + 1] = cells[r, c].HasValue ? (object)cells[r, c].Value : null;
				table.Rows.Add(values);
			}
			grid.DataSource = table;
		}
	}
}

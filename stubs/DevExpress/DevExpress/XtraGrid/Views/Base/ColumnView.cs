// Stand-in for DevExpress.XtraGrid.Views.Base.ColumnView: a view that shows its data source's fields as columns (taken
// from the source when it has none and AutoPopulateColumns is on) and its rows by row handle (the row's position among
// the rows its filter leaves); a data table is shown through a view of its own, filtered by ActiveFilterString and the
// find panel's text. Cell texts come from the columns' display formats and CustomColumnDisplayText.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
namespace DevExpress.XtraGrid.Views.Base {
	public class ColumnView : BaseView {
		string activeFilterString = "", findText = "";
		DataView rows;
		public ColumnView() {
			Columns = new GridColumnCollection(this);
			OptionsBehavior = new ColumnViewOptionsBehavior();
			DataController = new BaseGridController(this);
		}
		public GridColumnCollection Columns { get; private set; }
		public ColumnViewOptionsBehavior OptionsBehavior { get; private set; }
		public BaseGridController DataController { get; private set; }
		public event EventHandler ColumnFilterChanged;
		public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
		public event CustomColumnDataEventHandler CustomUnboundColumnData;
		public event FilterControlEventHandler FilterEditorCreated;
		public event RowEventHandler FocusedRowLoaded;
		public event InvalidRowExceptionEventHandler InvalidRowException;
		public event DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler InvalidValueException;
		public event ColumnEventHandler ColumnWidthChanged;
		// The rows shown, in order (the filtered view of a data table, else the source's list).
		internal IList List {
			get {
				if (GridControl == null) return null;
				return rows != null && rows.Table == SourceTable ? rows : ListBindingHelper.GetList(GridControl.DataSource) as IList;
			}
		}
		DataTable SourceTable {
			get {
				object source = GridControl == null ? null : GridControl.DataSource;
				DataView view = source as DataView;
				return view != null ? view.Table : source as DataTable;
			}
		}
		public int DataRowCount { get { IList list = List; return list == null ? 0 : list.Count; } }
		/// <summary>The view's filter, in the criteria language ([Field] = 'value', Contains([Field], 'text'), …).</summary>
		public string ActiveFilterString {
			get { return activeFilterString; }
			set {
				value = value ?? "";
				if (value == activeFilterString) return;
				activeFilterString = value;
				ApplyFilter();
			}
		}
		internal string FindFilterText {
			get { return findText; }
			set { findText = value ?? ""; ApplyFilter(); }
		}
		public DataRow GetDataRow(int rowHandle) {
			IList list = List;
			if (list == null || rowHandle < 0 || rowHandle >= list.Count) return null;
			DataRowView row = list[rowHandle] as DataRowView;
			return row == null ? null : row.Row;
		}
		/// <summary>The row object of a handle: a data table's DataRow, else the list's item.</summary>
		public object GetRow(int rowHandle) {
			IList list = List;
			if (list == null || rowHandle < 0 || rowHandle >= list.Count) return null;
			DataRowView row = list[rowHandle] as DataRowView;
			return row != null ? row.Row : list[rowHandle];
		}
		/// <summary>The handle of the data source's row at that index (InvalidRowHandle when the filter hides it).</summary>
		public int GetRowHandle(int dataSourceIndex) {
			IList list = List;
			DataTable table = SourceTable;
			if (table == null) return list != null && dataSourceIndex >= 0 && dataSourceIndex < list.Count ? dataSourceIndex : GridControl.InvalidRowHandle;
			if (list == null || dataSourceIndex < 0 || dataSourceIndex >= table.Rows.Count) return GridControl.InvalidRowHandle;
			for (int i = 0; i < list.Count; i++) if (GetDataRow(i) == table.Rows[dataSourceIndex]) return i;
			return GridControl.InvalidRowHandle;
		}
		public object GetRowCellValue(int rowHandle, GridColumn column) { return Value(GetRow(rowHandle), column); }
		/// <summary>A cell of the data source's row at that index (whatever the filter).</summary>
		public object GetListSourceRowCellValue(int listSourceRowIndex, GridColumn column) {
			DataTable table = SourceTable;
			if (table != null) return listSourceRowIndex >= 0 && listSourceRowIndex < table.Rows.Count ? Value(table.Rows[listSourceRowIndex], column) : null;
			IList list = GridControl == null ? null : ListBindingHelper.GetList(GridControl.DataSource) as IList;
			return list == null || listSourceRowIndex < 0 || listSourceRowIndex >= list.Count ? null : Value(list[listSourceRowIndex], column);
		}
		public int FocusedRowHandle {
			get { return GridControl == null || GridControl.Grid.CurrentRow == null ? GridControl.InvalidRowHandle : GridControl.Grid.CurrentRow.Index; }
			set {
				DataGridView grid = GridControl == null ? null : GridControl.Grid;
				if (grid == null || value < 0 || value >= grid.Rows.Count) return;
				DataGridViewCell cell = grid.Rows[value].Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
				if (cell != null) grid.CurrentCell = cell;
			}
		}
		public DataRow GetFocusedDataRow() { return GetDataRow(FocusedRowHandle); }
		public object GetFocusedRowCellValue(GridColumn column) { return GetRowCellValue(FocusedRowHandle, column); }
		static object Value(object row, GridColumn column) {
			if (row == null || column == null) return null;
			DataRow dataRow = row as DataRow ?? (row is DataRowView ? ((DataRowView)row).Row : null);
			if (dataRow != null) return dataRow.Table.Columns.Contains(column.FieldName) ? dataRow[column.FieldName] : null;
			PropertyDescriptor field = TypeDescriptor.GetProperties(row).Find(column.FieldName, true);
			return field == null ? null : field.GetValue(row);
		}
		internal override void Bind() {
			DataGridView grid = GridControl.Grid;
			object source = GridControl.DataSource;
			DataTable table = SourceTable;
			rows = table == null ? null : new DataView(table);
			PropertyDescriptorCollection fields = source == null ? null : ListBindingHelper.GetListItemProperties(source);
			if (fields != null && Columns.Count == 0 && OptionsBehavior.AutoPopulateColumns)
				foreach (PropertyDescriptor field in fields) Columns.Add(new GridColumn { FieldName = field.Name, Caption = field.DisplayName });
			grid.DataSource = null;
			grid.Columns.Clear();
			foreach (GridColumn column in Columns) {
				PropertyDescriptor field = fields == null ? null : fields.Find(column.FieldName, true);
				grid.Columns.Add(column.CreateGridColumn(field == null ? typeof(string) : field.PropertyType));
			}
			grid.ReadOnly = !OptionsBehavior.Editable;
			ApplyFilter(false);
			grid.DataSource = rows != null ? (object)rows : source;
			foreach (GridColumn column in Columns) if (column.SortOrder != ColumnSortOrder.None) Sort(column);
		}
		// Sorts the rows of the data source by the column (a data source that cannot sort keeps its order).
		internal void Sort(GridColumn column) {
			IBindingList list = List as IBindingList;
			if (list == null || !list.SupportsSorting) return;
			PropertyDescriptor field = ListBindingHelper.GetListItemProperties(GridControl.DataSource).Find(column.FieldName, true);
			if (column.SortOrder == ColumnSortOrder.None) list.RemoveSort();
			else if (field != null) list.ApplySort(field, column.SortOrder == ColumnSortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
		}
		void ApplyFilter(bool raise = true) {
			if (rows != null) {
				List<string> parts = new List<string>();
				if (activeFilterString.Trim().Length > 0) parts.Add("(" + CriteriaToRowFilter(activeFilterString) + ")");
				if (findText.Trim().Length > 0) {
					string text = findText.Trim().Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]");
					List<string> any = Columns.Where(c => c.Visible && rows.Table.Columns.Contains(c.FieldName))
						.Select(c => "CONVERT([" + c.FieldName + "], 'System.String') LIKE '%" + text + "%'").ToList();
					parts.Add(any.Count == 0 ? "FALSE" : "(" + string.Join(" OR ", any) + ")");
				}
				try { rows.RowFilter = string.Join(" AND ", parts); }
				catch (Exception) { rows.RowFilter = ""; }
			}
			if (raise) ColumnFilterChanged?.Invoke(this, EventArgs.Empty);
		}
		// The criteria functions a data view's filter lacks, as LIKE patterns.
		static string CriteriaToRowFilter(string criteria) {
			return System.Text.RegularExpressions.Regex.Replace(criteria, @"(Contains|StartsWith|EndsWith)\(\s*(\[[^\]]+\])\s*,\s*'((?:[^']|'')*)'\s*\)", m => {
				string pattern = m.Groups[3].Value;
				string like = m.Groups[1].Value == "Contains" ? "%" + pattern + "%" : m.Groups[1].Value == "StartsWith" ? pattern + "%" : "%" + pattern;
				return "CONVERT(" + m.Groups[2].Value + ", 'System.String') LIKE '" + like + "'";
			});
		}
		// The text a cell shows: its column's display format, then CustomColumnDisplayText.
		internal string GetDisplayText(GridColumn column, int rowHandle, object value) {
			string text = column.DisplayFormat.GetDisplayText(value);
			DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit check = column.ColumnEdit as DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit;
			if (check != null && value is bool) text = Convert.ToString((bool)value ? check.DisplayValueChecked ?? value : check.DisplayValueUnchecked ?? value);
			if (CustomColumnDisplayText == null) return text;
			CustomColumnDisplayTextEventArgs e = new CustomColumnDisplayTextEventArgs(column, ListSourceIndex(rowHandle), value, text);
			CustomColumnDisplayText(this, e);
			return e.DisplayText;
		}
		int ListSourceIndex(int rowHandle) {
			DataRow row = GetDataRow(rowHandle);
			return row != null ? row.Table.Rows.IndexOf(row) : rowHandle;
		}
		internal void OnColumnWidthChanged(GridColumn column) { ColumnWidthChanged?.Invoke(this, new ColumnEventArgs(column)); }
	}
}

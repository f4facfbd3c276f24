// Stand-in for DevExpress.Web.ASPxGridBase: the base of the data grids: its data source bound to rows on DataBind (a
// list, a DataTable, DataView or DataSet's first table, or a typed list), the key field, the focused row (posted back),
// the properties handed to the page's script (JSProperties), and a PDF export of the rows as shown.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.UI;
using DevExpress.XtraPrinting;
namespace DevExpress.Web {
	public abstract class ASPxGridBase : ASPxWebControl {
		readonly List<object> rows = new List<object>();
		PropertyDescriptorCollection fields = PropertyDescriptorCollection.Empty;
		int updateCount;
		public object DataSource { get; set; }
		public string KeyFieldName { get { return (string)ViewState["KeyFieldName"] ?? ""; } set { ViewState["KeyFieldName"] = value; } }
		public string ClientInstanceName { get; set; }
		public bool EnableRowsCache { get; set; } = true;
		public Dictionary<string, object> JSProperties { get; } = new Dictionary<string, object>();
		/// <summary>The focused row's index among the rows shown (-1: none).</summary>
		public int FocusedRowIndex { get { return (int?)ViewState["FocusedRowIndex"] ?? -1; } set { ViewState["FocusedRowIndex"] = value; } }
		public int VisibleRowCount { get { return rows.Count; } }
		protected IList<object> Rows { get { return rows; } }
		protected PropertyDescriptorCollection Fields { get { return fields; } }
		public bool IsLockUpdate { get { return updateCount > 0; } }
		public void BeginUpdate() { updateCount++; }
		public void EndUpdate() { if (updateCount > 0) updateCount--; }

		/// <summary>The row shown at that index (a DataRowView for tables), else null.</summary>
		public object GetRow(int visibleIndex) { return visibleIndex >= 0 && visibleIndex < rows.Count ? rows[visibleIndex] : null; }
		/// <summary>The data row shown at that index (rows bound from a table), else null.</summary>
		public DataRow GetDataRow(int visibleIndex) { object row = GetRow(visibleIndex); return row is DataRowView ? ((DataRowView)row).Row : row as DataRow; }
		public object GetRowValues(int visibleIndex, string fieldName) { return GetFieldValue(GetRow(visibleIndex), fieldName); }
		public object GetRowKey(int visibleIndex) { return GetRowValues(visibleIndex, KeyFieldName); }

		public override void DataBind() {
			OnDataBinding(EventArgs.Empty);
			rows.Clear();
			object source = DataSource is DataSet ? (((DataSet)DataSource).Tables.Count > 0 ? ((DataSet)DataSource).Tables[0] : null) : DataSource;
			IEnumerable list = source is IListSource ? ((IListSource)source).GetList() : source as IEnumerable;
			if (list == null || list is string) { fields = PropertyDescriptorCollection.Empty; OnRowsBound(); return; }
			foreach (object row in list) rows.Add(row);
			ITypedList typed = list as ITypedList;
			fields = typed != null ? typed.GetItemProperties(null) : rows.Count > 0 ? TypeDescriptor.GetProperties(rows[0]) : ElementProperties(list);
			OnRowsBound();
		}
		static PropertyDescriptorCollection ElementProperties(IEnumerable list) {
			Type element = list.GetType().GetInterfaces().Concat(new[] { list.GetType() })
				.Where(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IEnumerable<>)).Select(t => t.GetGenericArguments()[0]).FirstOrDefault();
			return element == null ? PropertyDescriptorCollection.Empty : TypeDescriptor.GetProperties(element);
		}
		/// <summary>Called when the rows have been read from the data source.</summary>
		protected virtual void OnRowsBound() { }

		/// <summary>A field of a row: a column of a data row, else a property the list or row describes.</summary>
		public object GetFieldValue(object row, string fieldName) {
			if (row == null || string.IsNullOrEmpty(fieldName)) return null;
			DataRowView view = row as DataRowView;
			DataRow dataRow = view != null ? view.Row : row as DataRow;
			if (dataRow != null) return dataRow.Table.Columns.Contains(fieldName) ? (dataRow[fieldName] == DBNull.Value ? null : dataRow[fieldName]) : null;
			PropertyDescriptor field = fields.Find(fieldName, true) ?? TypeDescriptor.GetProperties(row).Find(fieldName, true);
			return field == null ? null : field.GetValue(row);
		}

		/// <summary>The header and the rows as the export shows them, one text per cell.</summary>
		protected abstract IEnumerable<string[]> ExportRows();
		public void ExportToPdf(Stream stream) { ExportToPdf(stream, new PdfExportOptions()); }
		public void ExportToPdf(Stream stream, PdfExportOptions exportOptions) {
			DevExpress.XtraRichEdit.Export.PdfTextExporter.Export(ExportRows().Select(cells => string.Join("\t", cells)), stream, exportOptions);
		}
	}
}

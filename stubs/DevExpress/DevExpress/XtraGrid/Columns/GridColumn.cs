// Stand-in for DevExpress.XtraGrid.Columns.GridColumn: a column of a view: the field it shows, its header text and its sorting.
using System;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Base;
namespace DevExpress.XtraGrid.Columns {
	public class GridColumn {
		string caption;
		ColumnSortOrder sortOrder;
		DataGridViewColumn shown;
		internal ColumnView View { get; set; }
		public string FieldName { get; set; }
		public string Caption {
			get { return caption; }
			set { caption = value; if (shown != null) shown.HeaderText = value; }
		}
		public ColumnSortMode SortMode { get; set; }
		public ColumnSortOrder SortOrder {
			get { return sortOrder; }
			set { sortOrder = value; if (View != null && View.GridControl != null) View.Sort(this); }
		}
		internal DataGridViewColumn CreateGridColumn(Type type) {
			shown = type == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
			shown.Name = FieldName;
			shown.DataPropertyName = FieldName;
			shown.HeaderText = Caption;
			shown.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			return shown;
		}
	}
}

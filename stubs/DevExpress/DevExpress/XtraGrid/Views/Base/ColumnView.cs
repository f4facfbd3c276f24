// Stand-in for DevExpress.XtraGrid.Views.Base.ColumnView: a view that shows its data source's fields as columns (taken from the source when it has none) and its rows by row handle (the row's position).
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
namespace DevExpress.XtraGrid.Views.Base {
	public class ColumnView : BaseView {
		public ColumnView() {
			Columns = new GridColumnCollection(this);
			OptionsBehavior = new ColumnViewOptionsBehavior();
		}
		public GridColumnCollection Columns { get; private set; }
		public ColumnViewOptionsBehavior OptionsBehavior { get; private set; }
		IList List { get { return GridControl == null ? null : ListBindingHelper.GetList(GridControl.DataSource) as IList; } }
		public DataRow GetDataRow(int rowHandle) {
			IList list = List;
			if (list == null || rowHandle < 0 || rowHandle >= list.Count) return null;
			DataRowView row = list[rowHandle] as DataRowView;
			return row == null ? null : row.Row;
		}
		internal override void Bind() {
			DataGridView grid = GridControl.Grid;
			object source = GridControl.DataSource;
			PropertyDescriptorCollection fields = source == null ? null : ListBindingHelper.GetListItemProperties(source);
			if (fields != null && Columns.Count == 0)
				foreach (PropertyDescriptor field in fields) Columns.Add(new GridColumn { FieldName = field.Name, Caption = field.DisplayName });
			grid.DataSource = null;
			grid.Columns.Clear();
			foreach (GridColumn column in Columns) {
				PropertyDescriptor field = fields == null ? null : fields.Find(column.FieldName, true);
				grid.Columns.Add(column.CreateGridColumn(field == null ? typeof(string) : field.PropertyType));
			}
			grid.ReadOnly = !OptionsBehavior.Editable;
			grid.DataSource = source;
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
	}
}

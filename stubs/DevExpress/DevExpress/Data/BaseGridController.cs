// Stand-in for DevExpress.Data.BaseGridController: the data side of a view: the rows its filter and sorting leave.
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Base;
namespace DevExpress.Data {
	public class BaseGridController {
		readonly ColumnView view;
		internal BaseGridController(ColumnView view) { this.view = view; }
		/// <summary>The row objects in the order shown (data tables: their DataRows).</summary>
		public IList GetAllFilteredAndSortedRows() {
			List<object> rows = new List<object>();
			for (int i = 0; i < view.DataRowCount; i++) rows.Add(view.GetRow(i));
			return rows;
		}
	}
}

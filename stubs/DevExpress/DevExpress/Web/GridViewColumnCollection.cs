// Stand-in for DevExpress.Web.GridViewColumnCollection: the columns of a grid, by position or name; a column added
// takes the next visible place.
using System.Collections.ObjectModel;
using System.Linq;
namespace DevExpress.Web {
	public class GridViewColumnCollection : Collection<GridViewColumn> {
		readonly ASPxGridView grid;
		public GridViewColumnCollection(ASPxGridView grid) { this.grid = grid; }
		public GridViewColumn this[string name] { get { return this.FirstOrDefault(c => c.Name == name || (c as GridViewDataColumn)?.FieldName == name); } }
		protected override void InsertItem(int index, GridViewColumn item) {
			item.Grid = grid;
			if (item.VisibleIndex < 0 && item.Visible) item.VisibleIndex = this.Count(c => c.Visible);
			base.InsertItem(index, item);
			Renumber();
		}
		protected override void RemoveItem(int index) { base.RemoveItem(index); Renumber(); }
		protected override void ClearItems() { base.ClearItems(); }
		void Renumber() { for (int i = 0; i < Count; i++) this[i].Index = i; }
	}
}

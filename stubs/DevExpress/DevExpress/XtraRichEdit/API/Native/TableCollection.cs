// Stand-in for DevExpress.XtraRichEdit.API.Native.TableCollection: the tables of a document.
using System.Collections;
using System.Collections.Generic;
namespace DevExpress.XtraRichEdit.API.Native {
	public class TableCollection : IEnumerable<Table> {
		readonly List<Model.Table> tables;
		internal TableCollection(List<Model.Table> tables) { this.tables = tables; }
		public int Count { get { return tables.Count; } }
		public Table this[int index] { get { return new Table(tables[index]); } }
		public IEnumerator<Table> GetEnumerator() { foreach (Model.Table table in tables) yield return new Table(table); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}

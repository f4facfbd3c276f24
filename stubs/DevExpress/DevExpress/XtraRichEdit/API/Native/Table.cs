// Stand-in for DevExpress.XtraRichEdit.API.Native.Table: a table of a document and its rows.
namespace DevExpress.XtraRichEdit.API.Native {
	public class Table {
		internal Table(Model.Table table) { Rows = new TableRowCollection(table); }
		public TableRowCollection Rows { get; private set; }
	}
}

// Stand-in for the web rich edit's TableCellPropertiesCache: the cell properties of a document by number.
using System.Collections;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public class TableCellPropertiesCache : CacheByIndex<TableCellProperties> {
		protected override Hashtable getHashtable(TableCellProperties item) { return new TableCellPropertiesExporter(item).ToHashtable(); }
	}
}

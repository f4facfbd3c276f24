// Stand-in for the web rich edit's TableRowPropertiesCache: the row properties of a document by number.
using System.Collections;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public class TableRowPropertiesCache : CacheByIndex<TableRowProperties> {
		protected override Hashtable getHashtable(TableRowProperties item) { return new TableRowPropertiesExporter(item).ToHashtable(); }
	}
}

/*
 * Caches list level properties by index; CacheByIndex gets each item's hashtable from
 * ListLevelPropertiesExporter.
 */
namespace DevExpress.Web.ASPxRichEdit.Export {
	#region ListLevelFormattingExporter
	public class ListLevelFormattingExporter : CacheByIndex<DevExpress.XtraRichEdit.Model.ListLevelProperties> {
		public ListLevelFormattingExporter() : base() { }
		protected override System.Collections.Hashtable getHashtable(DevExpress.XtraRichEdit.Model.ListLevelProperties item) {
			return ListLevelPropertiesExporter.ToHashtable(item);
		}
	}
	#endregion
}

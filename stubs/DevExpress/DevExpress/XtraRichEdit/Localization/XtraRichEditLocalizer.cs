// Stand-in for DevExpress.XtraRichEdit.Localization.XtraRichEditLocalizer: gives each string id's name as its text (no vendor texts here).
namespace DevExpress.XtraRichEdit.Localization {
	public static class XtraRichEditLocalizer {
		public static string GetString(XtraRichEditStringId id) { return id.ToString(); }
	}
}

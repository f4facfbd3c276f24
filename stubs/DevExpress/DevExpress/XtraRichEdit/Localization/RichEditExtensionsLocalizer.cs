// Stand-in for DevExpress.XtraRichEdit.Localization.RichEditExtensionsLocalizer: gives each string id's name as its text.
namespace DevExpress.XtraRichEdit.Localization {
	public static class RichEditExtensionsLocalizer {
		public static string GetString(RichEditExtensionsStringId id) { return id.ToString(); }
	}
}

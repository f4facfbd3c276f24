// Stand-in for the web rich edit's localizer: gives each string id's name as its text.
namespace DevExpress.Web.ASPxRichEdit.Localization {
	public static class ASPxRichEditLocalizer {
		public static string GetString(ASPxRichEditStringId id) { return id.ToString(); }
	}
}

// Stand-in for the web rich edit's ribbon helper: finds an item's ribbon, names its icon and strips access-key ampersands.
using DevExpress.Web;
namespace DevExpress.Web.ASPxRichEdit.Internal {
	public static class RichEditRibbonHelper {
		// Items here are not placed in a ribbon control, so there is none to give.
		public static ASPxWebControl GetRibbonControl(RibbonItemBase item) { return null; }
		public static ItemImagePropertiesBase GetImage(ASPxWebControl ribbon, string imageName) {
			return new ItemImagePropertiesBase { IconID = imageName };
		}
		public static string ClearAmpersand(string text) {
			return string.IsNullOrEmpty(text) ? text : text.Replace("&&", "\u0001").Replace("&", "").Replace("\u0001", "&");
		}
	}
}

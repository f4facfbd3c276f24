// Stand-in for DevExpress.Web.Internal.ThemesProvider: the provider of the controls' themes, of which its callers use only the constructor.
namespace DevExpress.Web.Internal {
	public class ThemesProvider {
		public ThemesProvider() { }
	}
}

/*
 * Subclasses ThemesProvider, adding only a public parameterless constructor.
 */
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using DevExpress.Utils;
using DevExpress.Web;
using DevExpress.Web.Internal;
using DevExpress.Web.CodeParser;
using DevExpress.Web.Css;
namespace DevExpress.Web.ASPxThemes {
	public class ThemesProviderEx: ThemesProvider {
		/// <summary>
		/// Runs only the base class's parameterless constructor.
		/// </summary>
		public ThemesProviderEx() {
		}
	}
}

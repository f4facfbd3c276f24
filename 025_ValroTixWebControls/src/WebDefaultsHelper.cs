using System.Web;
using DevExpress.Web;
using ValroTix.Web.Shared;

namespace ValroTix.Web.Controls
{
    /// <summary>Gives the vendor's web controls the add-on's defaults: the theme the web plug-in keeps in the session, when none is set.</summary>
    internal static class WebDefaultsHelper
    {
        public static void SetDevExWebDefaults()
        {
            if (!string.IsNullOrEmpty(ASPxWebControl.GlobalTheme) || HttpContext.Current?.Session == null)
                return;
            ASPxWebControl.GlobalTheme = HttpContext.Current.Session[WebConstants.VAR_THEME] as string;
        }
    }
}

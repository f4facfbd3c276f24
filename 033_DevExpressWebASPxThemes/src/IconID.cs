/*
 * Partial IconID class with an empty public parameterless constructor.
 */
using DevExpress.Utils;
using DevExpress.Web;
using DevExpress.Web.Internal;
namespace DevExpress.Web.ASPxThemes {
    public partial class IconID  {
		public IconID() {
		}
	}
}

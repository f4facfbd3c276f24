// Stand-in for DevExpress.Web.ASPxWebControl: the base of the vendor's web controls, a WebControl rendered as a div, with the site-wide theme.
using System.Web.UI;
using System.Web.UI.WebControls;
namespace DevExpress.Web {
	public abstract class ASPxWebControl : WebControl {
		protected ASPxWebControl() : base(HtmlTextWriterTag.Div) { }
		public static string GlobalTheme { get; set; }
	}
}

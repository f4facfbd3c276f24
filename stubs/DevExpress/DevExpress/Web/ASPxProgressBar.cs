// Stand-in for DevExpress.Web.ASPxProgressBar: the bar a page's script fills (a div).
namespace DevExpress.Web {
	public class ASPxProgressBar : ASPxWebControl {
	}
}

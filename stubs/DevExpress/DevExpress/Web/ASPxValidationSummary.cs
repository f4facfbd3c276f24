// Stand-in for DevExpress.Web.ASPxValidationSummary: where a page's client validation lists its errors (a div).
namespace DevExpress.Web {
	public class ASPxValidationSummary : ASPxWebControl {
	}
}

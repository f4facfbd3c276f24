// Stand-in for DevExpress.Web.ASPxHyperLink: a link.
using System.Web.UI.WebControls;
namespace DevExpress.Web {
	public class ASPxHyperLink : HyperLink {
	}
}

// Stand-in for DevExpress.Web.ASPxButton: a submit button whose Click runs on the server.
using System.Web.UI.WebControls;
namespace DevExpress.Web {
	public class ASPxButton : Button {
	}
}

// Stand-in for DevExpress.Web.ASPxLabel: a text label.
using System.Web.UI.WebControls;
namespace DevExpress.Web {
	public class ASPxLabel : Label {
	}
}

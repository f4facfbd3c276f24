// Stand-in for DevExpress.Web.ASPxCheckBox: a check box with its text.
using System.Web.UI.WebControls;
namespace DevExpress.Web {
	public class ASPxCheckBox : CheckBox {
	}
}

// Stand-in for DevExpress.Web.ASPxRadioButton: a radio button with its text.
using System.Web.UI.WebControls;
namespace DevExpress.Web {
	public class ASPxRadioButton : RadioButton {
	}
}

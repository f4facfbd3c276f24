// Stand-in for DevExpress.Web.ASPxMemo: a multi-line text box.
using System.Web.UI.WebControls;
namespace DevExpress.Web {
	public class ASPxMemo : ASPxEditBase {
		public ASPxMemo() { TextMode = TextBoxMode.MultiLine; }
	}
}

// Stand-in for DevExpress.Web.ASPxTextBox: a text box with a caption written before it (and the mouse cursor shown over it).
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace DevExpress.Web {
	public class ASPxTextBox : ASPxEditBase {
		public string Caption { get; set; }
		public string Cursor { get { return Style[HtmlTextWriterStyle.Cursor]; } set { Style[HtmlTextWriterStyle.Cursor] = value; } }
		protected override void Render(HtmlTextWriter writer) {
			if (!string.IsNullOrEmpty(Caption)) writer.Write("<label for=\"" + ClientID + "\">" + HttpUtility.HtmlEncode(Caption) + "</label> ");
			base.Render(writer);
		}
	}
}

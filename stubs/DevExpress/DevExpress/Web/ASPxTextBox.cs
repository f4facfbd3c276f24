// Stand-in for DevExpress.Web.ASPxTextBox: a text box with a caption written before it.
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace DevExpress.Web {
	public class ASPxTextBox : TextBox {
		public string Caption { get; set; }
		protected override void Render(HtmlTextWriter writer) {
			if (!string.IsNullOrEmpty(Caption)) writer.Write("<label for=\"" + ClientID + "\">" + HttpUtility.HtmlEncode(Caption) + "</label> ");
			base.Render(writer);
		}
	}
}

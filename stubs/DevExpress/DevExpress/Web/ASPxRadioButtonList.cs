// Stand-in for DevExpress.Web.ASPxRadioButtonList: a list editor shown as radio buttons (each posts its index).
using System.Web;
using System.Web.UI;
namespace DevExpress.Web {
	public class ASPxRadioButtonList : ASPxListEdit {
		protected override void Render(HtmlTextWriter writer) {
			writer.Write("<span id=\"" + ClientID + "\">");
			for (int i = 0; i < Items.Count; i++)
				writer.Write("<label><input type=\"radio\" name=\"" + UniqueID + "\" value=\"" + i + "\"" + (i == SelectedIndex ? " checked=\"checked\"" : "") + PostBackScript.Replace("onchange", "onclick") + "/>" + HttpUtility.HtmlEncode(Items[i].Text) + "</label> ");
			writer.Write("</span>");
		}
	}
}

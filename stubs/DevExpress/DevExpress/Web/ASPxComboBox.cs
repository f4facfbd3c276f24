// Stand-in for DevExpress.Web.ASPxComboBox: a drop-down list editor; in the DropDown style a text input offering the
// items, whose typed text is kept when it names no item.
using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
namespace DevExpress.Web {
	public class ASPxComboBox : ASPxListEdit, IPostBackDataHandler {
		public DropDownStyle DropDownStyle { get; set; }
		public string ErrorText { get; set; }
		/// <summary>The type of the items' values.</summary>
		public Type ValueType { get; set; }
		public override object Value {
			get { return SelectedItem != null || DropDownStyle == DropDownStyle.DropDownList ? base.Value : (object)Text; }
			set { base.Value = value; }
		}
		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection) {
			if (DropDownStyle == DropDownStyle.DropDownList) {
				int index;
				if (!int.TryParse(postCollection[postDataKey], out index) || index == SelectedIndex) return false;
				SelectedIndex = index;
				return true;
			}
			string typed = postCollection[postDataKey] ?? "";
			if (typed == Text) return false;
			Text = typed;
			return true;
		}
		void IPostBackDataHandler.RaisePostDataChangedEvent() { OnSelectedIndexChanged(); }
		protected override void Render(HtmlTextWriter writer) {
			if (DropDownStyle == DropDownStyle.DropDownList) { base.Render(writer); return; }
			if (!string.IsNullOrEmpty(Caption)) writer.Write("<label for=\"" + ClientID + "\">" + HttpUtility.HtmlEncode(Caption) + "</label> ");
			writer.Write("<input type=\"text\" id=\"" + ClientID + "\" name=\"" + UniqueID + "\" list=\"" + ClientID + "_list\" value=\"" + HttpUtility.HtmlAttributeEncode(Text) + "\"" + PostBackScript + "/><datalist id=\"" + ClientID + "_list\">");
			foreach (ListEditItem item in Items) writer.Write("<option value=\"" + HttpUtility.HtmlAttributeEncode(item.Text) + "\"></option>");
			writer.Write("</datalist>");
		}
	}
}

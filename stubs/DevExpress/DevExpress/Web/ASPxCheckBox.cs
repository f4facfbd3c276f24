// Stand-in for DevExpress.Web.ASPxCheckBox: a check box with its text (an editor: its Value is whether it is checked;
// read-only renders it disabled). Its state is posted back with the form (and with a client callback).
using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
namespace DevExpress.Web {
	public class ASPxCheckBox : ASPxEditBase, IPostBackDataHandler {
		public bool Checked { get { return (bool?)ViewState["Checked"] ?? false; } set { ViewState["Checked"] = value; } }
		/// <summary>The text beside the box.</summary>
		public new string Text { get { return (string)ViewState["Caption"] ?? ""; } set { ViewState["Caption"] = value; } }
		public override object Value { get { return Checked; } set { Checked = value != null && Convert.ToBoolean(value); } }
		public event EventHandler CheckedChanged;
		protected override void OnPreRender(EventArgs e) {
			Page.RegisterRequiresPostBack(this);
			base.OnPreRender(e);
		}
		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection) {
			if (ReadOnly || !Enabled) return false;
			bool posted = postCollection[postDataKey] != null;
			if (posted == Checked) return false;
			Checked = posted;
			return true;
		}
		void IPostBackDataHandler.RaisePostDataChangedEvent() { CheckedChanged?.Invoke(this, EventArgs.Empty); }
		protected override void Render(HtmlTextWriter writer) {
			writer.Write("<label><input type=\"checkbox\" id=\"" + ClientID + "\" name=\"" + UniqueID + "\" value=\"on\"" + (Checked ? " checked=\"checked\"" : "") +
				(ReadOnly || !Enabled ? " disabled=\"disabled\"" : "") + (AutoPostBack ? " onclick=\"" + HttpUtility.HtmlAttributeEncode(Page.ClientScript.GetPostBackEventReference(this, "")) + "\"" : "") + "/>" + HttpUtility.HtmlEncode(Text) + "</label>");
		}
	}
}

namespace ActMailmerge.Web.Controls
{
	public partial class EmailSettings
	{
		protected global::System.Web.UI.WebControls.HiddenField hdnOAuthSiteUrl;
		protected global::System.Web.UI.WebControls.HiddenField hdnLastPageUrl;
		protected global::System.Web.UI.WebControls.HiddenField hdnUrlMicrosoft;
		protected global::System.Web.UI.WebControls.HiddenField hdnUrlGoogle;
		protected global::System.Web.UI.WebControls.HiddenField hdnAccessToken;
		protected global::System.Web.UI.WebControls.HiddenField hdnRefreshToken;
		protected global::System.Web.UI.UpdatePanel UpdatePanel1;
		protected global::DevExpress.Web.ASPxPageControl pageControl;
		protected global::DevExpress.Web.ASPxRoundPanel ASPxRoundPanel3;
		protected global::DevExpress.Web.ASPxRoundPanel ASPxRoundPanel13;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblFullName;
		protected global::DevExpress.Web.ASPxTextBox tbFullName;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblEmailAddress;
		protected global::DevExpress.Web.ASPxTextBox tbEmailAddress;
		protected global::DevExpress.Web.ASPxRoundPanel ASPxRoundPanel1;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblSelectAccountType;
		protected global::DevExpress.Web.ASPxRadioButtonList lbEmailType;
		protected global::DevExpress.Web.ASPxPageControl ASPxPageControl1;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblServerAddress;
		protected global::DevExpress.Web.ASPxTextBox tbSMTPServer;
		protected global::DevExpress.Web.ASPxButton btnTestSmtp;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblUsername;
		protected global::DevExpress.Web.ASPxTextBox tbUsername;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblPassword;
		protected global::System.Web.UI.WebControls.TextBox tbPassword;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblPort;
		protected global::DevExpress.Web.ASPxSpinEdit nudPort;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblEncryptionType;
		protected global::DevExpress.Web.ASPxRadioButtonList lbEncryption;
		protected global::DevExpress.Web.ASPxButton btnGoogle;
		protected global::DevExpress.Web.ASPxButton btnTestGoogle;
		protected global::DevExpress.Web.ASPxButton btnMicrosoft;
		protected global::DevExpress.Web.ASPxButton btnTestMicrosoft;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblVersion;
		protected global::DevExpress.Web.ASPxButton btnBack;
		protected global::DevExpress.Web.ASPxButton btnSave;
	}
}

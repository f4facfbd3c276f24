namespace ActMailmerge.Web.Controls {
    public partial class EmailSettings : Act.Web.Framework.Page {
        
        protected System.Web.UI.WebControls.HiddenField hdnOAuthSiteUrl;
        
        protected System.Web.UI.WebControls.HiddenField hdnLastPageUrl;
        
        protected System.Web.UI.WebControls.HiddenField hdnUrlMicrosoft;
        
        protected System.Web.UI.WebControls.HiddenField hdnUrlGoogle;
        
        protected System.Web.UI.WebControls.HiddenField hdnAccessToken;
        
        protected System.Web.UI.WebControls.HiddenField hdnRefreshToken;
        
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        
        protected DevExpress.Web.ASPxPageControl pageControl;
        
        protected DevExpress.Web.ASPxRoundPanel ASPxRoundPanel3;
        
        protected DevExpress.Web.ASPxRoundPanel ASPxRoundPanel13;
        
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblFullName;
        
        protected DevExpress.Web.ASPxTextBox tbFullName;
        
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblEmailAddress;
        
        protected DevExpress.Web.ASPxTextBox tbEmailAddress;
        
        protected DevExpress.Web.ASPxRoundPanel ASPxRoundPanel1;
        
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblSelectAccountType;
        
        protected DevExpress.Web.ASPxRadioButtonList lbEmailType;
        
        protected DevExpress.Web.ASPxPageControl ASPxPageControl1;
        
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblServerAddress;
        
        protected DevExpress.Web.ASPxTextBox tbSMTPServer;
        
        protected DevExpress.Web.ASPxButton btnTestSmtp;
        
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblUsername;
        
        protected DevExpress.Web.ASPxTextBox tbUsername;
        
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblPassword;
        
        protected System.Web.UI.WebControls.TextBox tbPassword;
        
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblPort;
        
        protected DevExpress.Web.ASPxSpinEdit nudPort;
        
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblEncryptionType;
        
        protected DevExpress.Web.ASPxRadioButtonList lbEncryption;
        
        protected DevExpress.Web.ASPxButton btnGoogle;
        
        protected DevExpress.Web.ASPxButton btnTestGoogle;
        
        protected DevExpress.Web.ASPxButton btnMicrosoft;
        
        protected DevExpress.Web.ASPxButton btnTestMicrosoft;
        
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblVersion;
        
        protected DevExpress.Web.ASPxButton btnBack;
        
        protected DevExpress.Web.ASPxButton btnSave;
    }
}

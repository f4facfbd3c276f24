namespace ZalveZo
{
    public partial class Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.WebControls.Wizard Wizard1;

        protected global::System.Web.UI.WebControls.WizardStep stepWelcome;

        protected global::System.Web.UI.WebControls.Label lblWelcome;

        protected global::System.Web.UI.WebControls.Label lblTrialMode;

        protected global::System.Web.UI.WebControls.Label lblDaysLeft;

        protected global::System.Web.UI.WebControls.Label lblPurchaseLink;

        protected global::System.Web.UI.WebControls.HyperLink lnkPurchaseLink;

        protected global::System.Web.UI.WebControls.WizardStep stepEnterSerial;

        protected global::System.Web.UI.WebControls.Label lblLicenseKey;

        protected global::System.Web.UI.WebControls.TextBox tbLicenseKey;

        protected global::System.Web.UI.WebControls.Label lblEnterSerial;

        protected global::System.Web.UI.WebControls.WizardStep stepManageUsers;

        protected global::System.Web.UI.WebControls.Label lblPleaseSpecifyUsers;

        protected global::System.Web.UI.WebControls.Label lblDisplayUsedLicenses;

        protected global::System.Web.UI.WebControls.Label lblUsedLicenses;

        protected global::System.Web.UI.WebControls.Label lblDisplayTotalLicenses;

        protected global::System.Web.UI.WebControls.Label lblTotalLicenses;

        protected global::System.Web.UI.WebControls.Label lblDisplayLicenseExpire;

        protected global::System.Web.UI.WebControls.Label lblLicenseExpire;

        protected global::System.Web.UI.WebControls.Label lblUser;

        protected global::System.Web.UI.WebControls.DropDownList cbUsers;

        protected global::System.Web.UI.WebControls.Button btnAdd;

        protected global::System.Web.UI.WebControls.Button btnDelete;

        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}

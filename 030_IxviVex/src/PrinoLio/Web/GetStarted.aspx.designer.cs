namespace PrinoLio.Web
{
    public partial class GetStarted
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected global::System.Web.UI.WebControls.LinkButton lnkPlan;
        protected global::System.Web.UI.WebControls.LinkButton lnkPlan1;
        protected global::System.Web.UI.WebControls.LinkButton lnkPlan2;
        protected global::System.Web.UI.WebControls.LinkButton lnkPlanEU;
        protected global::System.Web.UI.WebControls.LinkButton lnkPlanEU2;
        protected global::System.Web.UI.WebControls.LinkButton lnkChange;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnAT;
        protected global::System.Web.UI.WebControls.Button btnNewTrial;
        protected global::System.Web.UI.WebControls.Image imgLogo;
        protected global::System.Web.UI.WebControls.Label userMessage;
        protected global::System.Web.UI.WebControls.Label lblATHeading;
        protected global::System.Web.UI.WebControls.Label lblATDescription;
        protected global::System.Web.UI.WebControls.Label lblMyDetailsHeading;
        protected global::System.Web.UI.WebControls.Label lblMyDetailsDescription;
        protected global::System.Web.UI.WebControls.Label lblTrial;
        protected global::System.Web.UI.WebControls.Label lblOne;
        protected global::System.Web.UI.WebControls.Label lblTwo;
        protected global::System.Web.UI.WebControls.Label lblThree;
        protected global::System.Web.UI.WebControls.Panel pnlProductDescription;
        protected global::System.Web.UI.WebControls.Panel pnlSetupComplete;
        protected global::System.Web.UI.WebControls.Panel pnlCreateTrial;
        protected global::System.Web.UI.WebControls.Panel pnlInTrial;
        protected global::System.Web.UI.WebControls.Panel pnlInTrialEU;
        protected global::System.Web.UI.WebControls.Panel pnlLiveAccount;
        protected global::System.Web.UI.WebControls.Panel pnlPrivacyTerms;
        protected global::System.Web.UI.WebControls.TextBox email;
        protected global::System.Web.UI.WebControls.TextBox actPass;
        protected global::System.Web.UI.WebControls.DropDownList location;
        protected global::System.Web.UI.ScriptManager MainScriptManager;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
    }
}

namespace ActMailmerge.Web.Controls
{
    public partial class TemplateConverter
    {
        protected global::System.Web.UI.WebControls.HiddenField hdnLastPageUrl;

        protected global::DevExpress.Web.ASPxTimer myTimer;

        protected global::DevExpress.Web.ASPxCallback timerCallback;

        protected global::DevExpress.Web.ASPxCallback ASPxCallback1;

        protected global::System.Web.UI.UpdatePanel UpdatePanel2;

        protected global::DevExpress.Web.ASPxPageControl pageControl;

        protected global::DevExpress.Web.ASPxRoundPanel ASPxRoundPanel2;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblConfirmation;

        protected global::DevExpress.Web.ASPxCheckBox ckbOverwrite;

        protected global::DevExpress.Web.ASPxButton btnNextTabConfirmation;

        protected global::DevExpress.Web.ASPxRoundPanel pnlProgress;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnProgress;

        protected global::DevExpress.Web.ASPxProgressBar ASPxProgressBar1;

        protected global::DevExpress.Web.ASPxMemo memoLog;

        protected global::DevExpress.Web.ASPxButton ASPxButton1;

        protected global::DevExpress.Web.ASPxButton ASPxButton2;

        protected global::DevExpress.Web.ASPxValidationSummary ASPxValidationSummary3;

        protected global::DevExpress.Web.ASPxRoundPanel pnlFinish;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnConfirm;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnFinish;

        protected global::DevExpress.Web.ASPxButton btnFinish;
    }
}

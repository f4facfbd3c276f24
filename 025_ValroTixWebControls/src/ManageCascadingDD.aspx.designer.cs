namespace ValroTix.Web.Controls
{
    public partial class ManageCascadingDD
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::DevExpress.Web.ASPxCallback ASPxCallback1;
        protected global::DevExpress.Web.ASPxCallback ASPxCallback2;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hiddenurl;
        protected global::DevExpress.Web.ASPxPageControl pageControl;
        protected global::DevExpress.Web.ASPxRoundPanel pnlBasicSettings;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblSourceField;
        protected global::DevExpress.Web.ASPxComboBox cbSourceField;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblTargetField;
        protected global::DevExpress.Web.ASPxComboBox cbTargetField;
        protected global::DevExpress.Web.ASPxButton btnNextPersonal;
        protected global::DevExpress.Web.ASPxValidationSummary validSummaryPersonal;
        protected global::DevExpress.Web.ASPxRoundPanel pnlValueSelection;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblSourceFieldValue;
        protected global::DevExpress.Web.ASPxListBox lbSourceField;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblTargetFieldValues;
        protected global::DevExpress.Web.ASPxRadioButton rbDisplayAllValues;
        protected global::DevExpress.Web.ASPxRadioButton rbDisplaySelectedValues;
        protected global::DevExpress.Web.ASPxCheckBoxList cklbTargetValues;
        protected global::DevExpress.Web.ASPxButton ASPxButton2;
        protected global::DevExpress.Web.ASPxButton ASPxButton3;
        protected global::DevExpress.Web.ASPxValidationSummary ASPxValidationSummary4;
        protected global::DevExpress.Web.ASPxRoundPanel ASPxRoundPanel1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnConfirm;
        protected global::DevExpress.Web.ASPxButton btnBack2;
        protected global::DevExpress.Web.ASPxButton ASPxButton1;
        protected global::DevExpress.Web.ASPxValidationSummary ASPxValidationSummary2;
        protected global::DevExpress.Web.ASPxRoundPanel pnlProgress;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnProgress;
        protected global::DevExpress.Web.ASPxButton btnBackProgress;
        protected global::DevExpress.Web.ASPxButton btnNextProgress;
        protected global::DevExpress.Web.ASPxValidationSummary ASPxValidationSummary3;
        protected global::DevExpress.Web.ASPxRoundPanel pnlFinish;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnFinish;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnFinishToClose;
        protected global::DevExpress.Web.ASPxButton btnFinish;
        protected global::DevExpress.Web.ASPxPopupControl popupControl;
    }
}

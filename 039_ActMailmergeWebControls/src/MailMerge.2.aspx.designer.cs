namespace ActMailmerge.Web.Controls
{
	public partial class MailMerge
	{
		protected global::System.Web.UI.WebControls.HiddenField hdnErrTemplate;
		protected global::System.Web.UI.WebControls.HiddenField hdnErrRecord;
		protected global::System.Web.UI.WebControls.HiddenField hdnFileData;
		protected global::System.Web.UI.WebControls.HiddenField hdnLastPageUrl;
		protected global::System.Web.UI.WebControls.HiddenField hdnFileName;
		protected global::DevExpress.Web.ASPxTimer myTimer;
		protected global::DevExpress.Web.ASPxCallback timerCallback;
		protected global::DevExpress.Web.ASPxCallback ASPxCallback1;
		protected global::System.Web.UI.UpdatePanel UpdatePanel2;
		protected global::DevExpress.Web.ASPxPageControl pageControl;
		protected global::DevExpress.Web.ASPxRoundPanel ASPxRoundPanel3;
		protected global::DevExpress.Web.ASPxComboBox cbMergeType;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblTemplate;
		protected global::DevExpress.Web.ASPxTextBox txtTemplate;
		protected global::DevExpress.Web.ASPxButton btnBrowse;
		protected global::DevExpress.Web.ASPxButton btnNextInitial;
		protected global::DevExpress.Web.ASPxRoundPanel ASPxRoundPanel1;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblContactSelection;
		protected global::DevExpress.Web.ASPxRadioButtonList lstMergeType;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl grpRecordSelection;
		protected global::DevExpress.Web.ASPxComboBox cbRecord;
		protected global::DevExpress.Web.ASPxButton btnBackTabContactSelection;
		protected global::DevExpress.Web.ASPxButton btnNextTabContactSelection;
		protected global::DevExpress.Web.ASPxRoundPanel ASPxRoundPanel5;
		protected global::DevExpress.Web.ASPxTextBox tbSubject;
		protected global::DevExpress.Web.ASPxRoundPanel ASPxRoundPanel13;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnCC;
		protected global::DevExpress.Web.ASPxTextBox tbCCAddress;
		protected global::DevExpress.Web.ASPxTextBox tbBCCAddress;
		protected global::DevExpress.Web.ASPxButton Aspxbutton5;
		protected global::DevExpress.Web.ASPxButton Aspxbutton6;
		protected global::DevExpress.Web.ASPxRoundPanel ASPxRoundPanel6;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblAttachmentIntro;
		protected global::DevExpress.Web.ASPxUploadControl uploadControl;
		protected global::DevExpress.Web.ASPxButton btnDelete;
		protected global::DevExpress.Web.ASPxListBox lbAttachments;
		protected global::DevExpress.Web.ASPxButton Aspxbutton7;
		protected global::DevExpress.Web.ASPxButton Aspxbutton8;
		protected global::DevExpress.Web.ASPxRoundPanel ASPxRoundPanel4;
		protected global::DevExpress.Web.ASPxComboBox cbRecordHistory;
		protected global::DevExpress.Web.ASPxButton Aspxbutton3;
		protected global::DevExpress.Web.ASPxButton Aspxbutton4;
		protected global::DevExpress.Web.ASPxRoundPanel ASPxRoundPanel2;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblConfirmation;
		protected global::DevExpress.Web.ASPxButton btnBackTabConfirmation;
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
		protected global::DevExpress.Web.ASPxButton btnDownload;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnFinish;
		protected global::DevExpress.Web.ASPxButton btnFinish;
	}
}

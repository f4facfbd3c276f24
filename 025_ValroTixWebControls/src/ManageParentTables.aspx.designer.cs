namespace ValroTix.Web.Controls {
    
    
    public partial class ManageParentTables {
        
        /// <summary>
        /// form1 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// hdnTableName control.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField hdnTableName;

        /// <summary>
        /// ScriptManager1 control.
        /// </summary>
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        /// <summary>
        /// UpdatePanel1 control.
        /// </summary>
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        /// <summary>
        /// ASPxCallback1 control.
        /// </summary>
        protected global::DevExpress.Web.ASPxCallback ASPxCallback1;

        /// <summary>
        /// hdnCancelEdit control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnCancelEdit;

        /// <summary>
        /// pageControl control.
        /// </summary>
        protected global::DevExpress.Web.ASPxPageControl pageControl;

        /// <summary>
        /// pnlParentTableSettings control.
        /// </summary>
        protected global::DevExpress.Web.ASPxRoundPanel pnlParentTableSettings;

        /// <summary>
        /// spnSelectParentTbl control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnSelectParentTbl;

        /// <summary>
        /// cbParentTable control.
        /// </summary>
        protected global::DevExpress.Web.ASPxComboBox cbParentTable;

        /// <summary>
        /// btnNextPersonal control.
        /// </summary>
        protected global::DevExpress.Web.ASPxButton btnNextPersonal;

        /// <summary>
        /// validSummaryPersonal control.
        /// </summary>
        protected global::DevExpress.Web.ASPxValidationSummary validSummaryPersonal;

        /// <summary>
        /// ASPxRoundPanel2 control.
        /// </summary>
        protected global::DevExpress.Web.ASPxRoundPanel ASPxRoundPanel2;

        /// <summary>
        /// spnSelectLinkField control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnSelectLinkField;

        /// <summary>
        /// cbLinkField control.
        /// </summary>
        protected global::DevExpress.Web.ASPxComboBox cbLinkField;

        /// <summary>
        /// pLink1 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pLink1;

        /// <summary>
        /// pLink2 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pLink2;

        /// <summary>
        /// btnBackLinkField control.
        /// </summary>
        protected global::DevExpress.Web.ASPxButton btnBackLinkField;

        /// <summary>
        /// btnNextPersonal2 control.
        /// </summary>
        protected global::DevExpress.Web.ASPxButton btnNextPersonal2;

        /// <summary>
        /// ASPxValidationSummary1 control.
        /// </summary>
        protected global::DevExpress.Web.ASPxValidationSummary ASPxValidationSummary1;

        /// <summary>
        /// ASPxRoundPanel1 control.
        /// </summary>
        protected global::DevExpress.Web.ASPxRoundPanel ASPxRoundPanel1;

        /// <summary>
        /// spnConfirm control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnConfirm;

        /// <summary>
        /// btnBack2 control.
        /// </summary>
        protected global::DevExpress.Web.ASPxButton btnBack2;

        /// <summary>
        /// btnNextPersonalConfirm control.
        /// </summary>
        protected global::DevExpress.Web.ASPxButton btnNextPersonalConfirm;

        /// <summary>
        /// ASPxValidationSummary2 control.
        /// </summary>
        protected global::DevExpress.Web.ASPxValidationSummary ASPxValidationSummary2;

        /// <summary>
        /// pnlProgress control.
        /// </summary>
        protected global::DevExpress.Web.ASPxRoundPanel pnlProgress;

        /// <summary>
        /// spnProgress control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnProgress;

        /// <summary>
        /// btnBackProgress control.
        /// </summary>
        protected global::DevExpress.Web.ASPxButton btnBackProgress;

        /// <summary>
        /// btnNextProgress control.
        /// </summary>
        protected global::DevExpress.Web.ASPxButton btnNextProgress;

        /// <summary>
        /// ASPxValidationSummary3 control.
        /// </summary>
        protected global::DevExpress.Web.ASPxValidationSummary ASPxValidationSummary3;

        /// <summary>
        /// pnlFinish control.
        /// </summary>
        protected global::DevExpress.Web.ASPxRoundPanel pnlFinish;

        /// <summary>
        /// spnEditComplete control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnEditComplete;

        /// <summary>
        /// spnFinish control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnFinish;

        /// <summary>
        /// btnFinish control.
        /// </summary>
        protected global::DevExpress.Web.ASPxButton btnFinish;

        /// <summary>
        /// popupControl control.
        /// </summary>
        protected global::DevExpress.Web.ASPxPopupControl popupControl;
    }
}

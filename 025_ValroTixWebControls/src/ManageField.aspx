<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.ManageField" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
<dx:ASPxCallback ID="ASPxCallback1" runat="server" OnCallback="ASPxCallback1_Callback" />
<dx:ASPxCallback ID="ASPxCallback2" runat="server" OnCallback="ASPxCallback2_Callback" />
<input type="hidden" id="hdnCancelEdit" runat="server" />
<input type="hidden" id="hdnProtectedFieldMsg" runat="server" />
<dx:ASPxPageControl ID="pageControl" runat="server">
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="pnlBasicSettings" runat="server">
<span id="spnFieldName" runat="server"></span>
<dx:ASPxTextBox ID="tbFieldName" runat="server" />
<span id="spnFieldType" runat="server"></span>
<dx:ASPxComboBox ID="cbFieldType" runat="server" />
</dx:ASPxRoundPanel>
<dx:ASPxRoundPanel ID="pnlAdditionalSettings" runat="server">
<dx:ASPxCheckBox ID="ckbAllowBlank" runat="server" />
<dx:ASPxCheckBox ID="ckbGenerateHistory" runat="server" />
<dx:ASPxCheckBox ID="ckbDropdown" runat="server" />
<dx:ASPxComboBox ID="cbDropdownName" runat="server" />
<dx:ASPxButton ID="btnNextPersonal" runat="server" />
<dx:ASPxValidationSummary ID="validSummaryPersonal" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="ASPxRoundPanel2" runat="server">
<span id="spnDefaultValue" runat="server"></span>
<dx:ASPxTextBox ID="tbDefaultValue" runat="server" />
<span id="spnFieldLength" runat="server"></span>
<dx:ASPxSpinEdit ID="nudFieldLength" runat="server" />
</dx:ASPxRoundPanel>
<dx:ASPxRoundPanel ID="pnlSequentialSettings" runat="server">
<span id="spnSeqField" runat="server"></span>
<dx:ASPxCheckBox ID="ckbSequentialField" runat="server" />
</dx:ASPxRoundPanel>
<dx:ASPxRoundPanel ID="pnlAdditionalSeqSettings" runat="server">
<span id="spnPrefix" runat="server"></span>
<dx:ASPxTextBox ID="tbPrefix" runat="server" />
<span id="spnSuffix" runat="server"></span>
<dx:ASPxTextBox ID="tbSuffix" runat="server" />
<span id="spnInitial" runat="server"></span>
<dx:ASPxSpinEdit ID="nudInitialValue" runat="server" />
<span id="spnMinDigits" runat="server"></span>
<dx:ASPxSpinEdit ID="nudMinimumDigits" runat="server" />
<span id="spnSeqNote" runat="server"></span>
<dx:ASPxButton ID="btnBackFieldLength" runat="server" />
<dx:ASPxButton ID="btnNextFieldLength" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="ASPxRoundPanel5" runat="server">
<span id="spnDefVal" runat="server"></span>
<dx:ASPxCheckBox ID="ckbDefaultValue" runat="server" />
<dx:ASPxButton ID="ASPxButton6" runat="server" />
<dx:ASPxButton ID="btnNextDefaultValueYesNo" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="ASPxRoundPanel7" runat="server">
<span id="spnLinkedTable" runat="server"></span>
<dx:ASPxComboBox ID="cbLinkedTable" runat="server" />
<dx:ASPxButton ID="ASPxButton8" runat="server" />
<dx:ASPxButton ID="btnNextLink" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="ASPxRoundPanel3" runat="server">
<dx:ASPxCheckBox ID="ckbLimitToList" runat="server" />
<dx:ASPxCheckBox ID="ckbAllowMultiSelect" runat="server" />
<dx:ASPxCheckBox ID="ckbShowDescriptions" runat="server" />
<dx:ASPxCheckBox ID="ckbEnableTypeAhead" runat="server" />
<dx:ASPxButton ID="ASPxButton2" runat="server" />
<dx:ASPxButton ID="ASPxButton3" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="ASPxRoundPanel6" runat="server">
<dx:ASPxCheckBox ID="ckbResizeAutomatically" runat="server" />
</dx:ASPxRoundPanel>
<dx:ASPxRoundPanel ID="pnlResRSettings" runat="server">
<span id="spnWidth" runat="server"></span>
<dx:ASPxSpinEdit ID="nudPictureWidth" runat="server" />
<span id="spnHeight" runat="server"></span>
<dx:ASPxSpinEdit ID="nudPictureHeight" runat="server" />
<dx:ASPxButton ID="ASPxButton7" runat="server" />
<dx:ASPxButton ID="btnNextPicSettings" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="ASPxRoundPanel4" runat="server">
<span id="spnDigitsLeft" runat="server"></span>
<dx:ASPxSpinEdit ID="nudLeftDecimals" runat="server" />
<span id="spnDigitsRight" runat="server"></span>
<dx:ASPxSpinEdit ID="nudRightDecimals" runat="server" />
<dx:ASPxButton ID="ASPxButton4" runat="server" />
<dx:ASPxButton ID="ASPxButton5" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="ASPxRoundPanel8" runat="server">
<span id="spnCalcFieldType" runat="server"></span>
<dx:ASPxComboBox ID="cbCalcFieldType" runat="server" />
</dx:ASPxRoundPanel>
<dx:ASPxRoundPanel ID="pnlCalcDate" runat="server">
<span id="spnSelectFieldFormula" runat="server"></span>
<span id="spnFieldLbl" runat="server"></span>
<dx:ASPxComboBox ID="cbCalcDateField" runat="server" />
</dx:ASPxRoundPanel>
<dx:ASPxRoundPanel ID="ASPxRoundPanel9" runat="server">
<dx:ASPxRadioButtonList ID="rbCalcList" runat="server" />
</dx:ASPxRoundPanel>
<dx:ASPxRoundPanel ID="pnlCalcNumeric" runat="server">
</dx:ASPxRoundPanel>
<dx:ASPxRoundPanel ID="ASPxRoundPanel10" runat="server">
<span id="pnlSpecifyRule" runat="server"></span>
<dx:ASPxMemo ID="tbFormula" runat="server" />
<span id="pnlNumFields" runat="server"></span>
<dx:ASPxListBox ID="lbCalcNumericFields" runat="server" />
<span id="pnlNumFunctions" runat="server"></span>
<dx:ASPxListBox ID="lbCalcNumericFunctions" runat="server" />
<span id="pnlNumParameters" runat="server"></span>
<dx:ASPxListBox ID="lbCalcNumericParameters" runat="server" />
<span id="spnDisplayAs" runat="server"></span>
<dx:ASPxComboBox ID="cbCalcDisplayFieldAs" runat="server" />
<span id="spnDecPlaceToRight" runat="server"></span>
<dx:ASPxSpinEdit ID="nudCalcDigits" runat="server" />
<dx:ASPxButton ID="btnBackCalcSettings" runat="server" />
<dx:ASPxButton ID="btnNextCalcSettings" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="ASPxRoundPanel1" runat="server">
<span id="spnConfirm" runat="server"></span>
<dx:ASPxButton ID="btnBackConfirm" runat="server" />
<dx:ASPxButton ID="btnNextConfirm" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="pnlProgress" runat="server">
<span id="spnProgress" runat="server"></span>
<dx:ASPxButton ID="btnBackProgress" runat="server" />
<dx:ASPxButton ID="btnNextProgress" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="pnlFinish" runat="server">
<span id="spnComplete" runat="server"></span>
<span id="lblAddFieldToLayout" runat="server"></span>
<span id="spnClickFinish" runat="server"></span>
<dx:ASPxButton ID="btnFinish" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
</dx:ASPxPageControl>
</ContentTemplate></asp:UpdatePanel>
</form></body></html>

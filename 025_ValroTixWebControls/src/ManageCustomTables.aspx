<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.ManageCustomTables" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
<dx:ASPxCallback ID="ASPxCallback1" runat="server" OnCallback="ASPxCallback1_Callback" />
<input type="hidden" id="hiddenurl" runat="server" />
<dx:ASPxPageControl ID="pageControl" runat="server" OnInit="showTabs_Init">
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="pnlBasicSettings" runat="server">
<span id="lblTblName" runat="server"></span>
<dx:ASPxTextBox ID="tbTableName" runat="server" />
<span id="spnDisplayName" runat="server"></span>
<dx:ASPxTextBox ID="tbDisplayName" runat="server" />
<span id="spnLogo" runat="server"></span>
<img id="imgLogo" runat="server" alt="" />
</dx:ASPxRoundPanel>
<dx:ASPxRoundPanel ID="pnlAdditionalSettings" runat="server">
<dx:ASPxCheckBox ID="ckbShowInNavbar" runat="server" />
<dx:ASPxCheckBox ID="ckbShowAsContactTab" runat="server" />
<dx:ASPxCheckBox ID="ckbShowAsGroupTab" runat="server" />
<dx:ASPxCheckBox ID="ckbShowAsCompanyTab" runat="server" />
<dx:ASPxCheckBox ID="ckbShowAsOppTab" runat="server" />
<dx:ASPxButton ID="btnNextPersonal" runat="server" />
<dx:ASPxValidationSummary ID="validSummaryPersonal" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="pnlTableLinks" runat="server">
<span id="spnSpecifyEntities" runat="server"></span>
<dx:ASPxCheckBox ID="ckbLinkToContacts" runat="server" />
<dx:ASPxCheckBox ID="ckbLinkToCompanies" runat="server" />
<dx:ASPxCheckBox ID="ckbLinkToGroups" runat="server" />
<dx:ASPxCheckBox ID="ckbLinkToOpps" runat="server" />
<span id="spnNote1" runat="server"></span>
<span id="spnNote2" runat="server"></span>
<dx:ASPxButton ID="btnBackPersonal" runat="server" />
<dx:ASPxButton ID="btnNext2" runat="server" />
<dx:ASPxValidationSummary ID="ASPxValidationSummary1" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="pnlChildTable" runat="server">
<span id="lblChildHeading" runat="server"></span>
<span id="lblChildTableName" runat="server"></span>
<dx:ASPxComboBox ID="cbChildTable" runat="server" />
<span id="lblParentNote" runat="server"></span>
<dx:ASPxButton ID="ASPxButton2" runat="server" />
<dx:ASPxButton ID="ASPxButton3" runat="server" />
<dx:ASPxValidationSummary ID="ASPxValidationSummary4" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="ASPxRoundPanel1" runat="server">
<span id="spnConfirm" runat="server"></span>
<dx:ASPxButton ID="btnBack2" runat="server" />
<dx:ASPxButton ID="btnBeginProcess" runat="server" />
<img id="imgBeginProcess" runat="server" alt="" />
<dx:ASPxValidationSummary ID="ASPxValidationSummary2" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="pnlProgress" runat="server">
<span id="spnProgress" runat="server"></span>
<dx:ASPxButton ID="btnBackProgress" runat="server" />
<dx:ASPxButton ID="btnNextProgress" runat="server" />
<dx:ASPxValidationSummary ID="ASPxValidationSummary3" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="pnlFinish" runat="server">
<span id="spnFinish" runat="server"></span>
<span id="spnRestart" runat="server"></span>
<span id="spnFinishToClose" runat="server"></span>
<dx:ASPxButton ID="btnFinish" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
</dx:ASPxPageControl>
<dx:ASPxPopupControl ID="popupControl" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</form></body></html>

<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.ManageParentTables" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<asp:HiddenField ID="hdnTableName" runat="server" />
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
<dx:ASPxCallback ID="ASPxCallback1" runat="server" OnCallback="ASPxCallback1_Callback" />
<input type="hidden" id="hdnCancelEdit" runat="server" />
<dx:ASPxPageControl ID="pageControl" runat="server">
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="pnlParentTableSettings" runat="server">
<span id="spnSelectParentTbl" runat="server"></span>
<dx:ASPxComboBox ID="cbParentTable" runat="server" />
<dx:ASPxButton ID="btnNextPersonal" runat="server" />
<dx:ASPxValidationSummary ID="validSummaryPersonal" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="ASPxRoundPanel2" runat="server">
<span id="spnSelectLinkField" runat="server"></span>
<dx:ASPxComboBox ID="cbLinkField" runat="server" />
<span id="pLink1" runat="server"></span>
<span id="pLink2" runat="server"></span>
<dx:ASPxButton ID="btnBackLinkField" runat="server" />
<dx:ASPxButton ID="btnNextPersonal2" runat="server" />
<dx:ASPxValidationSummary ID="ASPxValidationSummary1" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="ASPxRoundPanel1" runat="server">
<span id="spnConfirm" runat="server"></span>
<dx:ASPxButton ID="btnBack2" runat="server" />
<dx:ASPxButton ID="btnNextPersonalConfirm" runat="server" />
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
<span id="spnEditComplete" runat="server"></span>
<span id="spnFinish" runat="server"></span>
<dx:ASPxButton ID="btnFinish" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
</dx:ASPxPageControl>
<dx:ASPxPopupControl ID="popupControl" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</form></body></html>

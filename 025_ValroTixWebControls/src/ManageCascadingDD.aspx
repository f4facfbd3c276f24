<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.ManageCascadingDD" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
<dx:ASPxCallback ID="ASPxCallback1" runat="server" OnCallback="ASPxCallback1_Callback" />
<dx:ASPxCallback ID="ASPxCallback2" runat="server" />
<input type="hidden" id="hiddenurl" runat="server" />
<dx:ASPxPageControl ID="pageControl" runat="server">
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="pnlBasicSettings" runat="server">
<span id="lblSourceField" runat="server"></span>
<dx:ASPxComboBox ID="cbSourceField" runat="server" />
<span id="lblTargetField" runat="server"></span>
<dx:ASPxComboBox ID="cbTargetField" runat="server" />
<dx:ASPxButton ID="btnNextPersonal" runat="server" />
<dx:ASPxValidationSummary ID="validSummaryPersonal" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="pnlValueSelection" runat="server">
<span id="lblSourceFieldValue" runat="server"></span>
<dx:ASPxListBox ID="lbSourceField" runat="server" />
<span id="lblTargetFieldValues" runat="server"></span>
<dx:ASPxRadioButton ID="rbDisplayAllValues" runat="server" />
<dx:ASPxRadioButton ID="rbDisplaySelectedValues" runat="server" />
<dx:ASPxCheckBoxList ID="cklbTargetValues" runat="server" OnPreRender="cklbTargetValues_PreRender" />
<dx:ASPxButton ID="ASPxButton2" runat="server" />
<dx:ASPxButton ID="ASPxButton3" runat="server" />
<dx:ASPxValidationSummary ID="ASPxValidationSummary4" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="ASPxRoundPanel1" runat="server">
<span id="spnConfirm" runat="server"></span>
<dx:ASPxButton ID="btnBack2" runat="server" />
<dx:ASPxButton ID="ASPxButton1" runat="server" />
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
<span id="spnFinishToClose" runat="server"></span>
<dx:ASPxButton ID="btnFinish" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
</dx:ASPxPageControl>
<dx:ASPxPopupControl ID="popupControl" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</form></body></html>

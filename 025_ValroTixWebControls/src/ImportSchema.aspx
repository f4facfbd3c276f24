<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.ImportSchema" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<asp:HiddenField ID="hdnTableName" runat="server" />
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<dx:ASPxCallback ID="ASPxCallback1" runat="server" OnCallback="ASPxCallback1_Callback" />
<dx:ASPxCallback ID="timerCallback" runat="server" OnCallback="timerCallback_Callback" />
<dx:ASPxTimer ID="ASPxTimer1" runat="server" />
<dx:ASPxPageControl ID="pgUpload" runat="server">
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="ASPxRoundPanel2" runat="server">
<span id="spnSchemaFile" runat="server"></span>
<asp:FileUpload ID="FileUpload1" runat="server" />
<asp:Label ID="lblUploadError" runat="server" />
<dx:ASPxButton ID="btnUpload" runat="server" OnClick="btnUpload_Click" />
</dx:ASPxRoundPanel>
</dx:TabPage>
</dx:ASPxPageControl>
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
<input type="hidden" id="hdnCancelEdit" runat="server" />
<dx:ASPxPageControl ID="pageControl" runat="server">
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="ASPxRoundPanel3" runat="server">
<span id="spnTableToImport" runat="server"></span>
<dx:ASPxCheckBoxList ID="cklbTables" runat="server" />
<dx:ASPxButton ID="ASPxButton2" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="ASPxRoundPanel4" runat="server">
<dx:ASPxCheckBox ID="ckbImportUsers" runat="server" />
<dx:ASPxCheckBox ID="ckbImportScripts" runat="server" />
<dx:ASPxCheckBox ID="ckbImportActLayouts" runat="server" />
<dx:ASPxCheckBox ID="ckbImportCustomTableLayouts" runat="server" />
<dx:ASPxButton ID="ASPxButton3" runat="server" />
<dx:ASPxButton ID="ASPxButton4" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="ASPxRoundPanel1" runat="server">
<span id="spnConfirm2" runat="server"></span>
<dx:ASPxButton ID="btnBack2" runat="server" />
<dx:ASPxButton ID="btnNextPersonalConfirm" runat="server" />
<img id="imgBeginProcess" runat="server" alt="" />
<dx:ASPxValidationSummary ID="ASPxValidationSummary2" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="pnlProgress" runat="server">
<span id="spnProgress" runat="server"></span>
<dx:ASPxProgressBar ID="ASPxProgressBar1" runat="server" />
<dx:ASPxMemo ID="memoLog" runat="server" />
<dx:ASPxButton ID="btnBackProgress" runat="server" />
<dx:ASPxButton ID="btnNextProgress" runat="server" />
<dx:ASPxValidationSummary ID="ASPxValidationSummary3" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="pnlFinish" runat="server">
<span id="spnConfirm" runat="server"></span>
<span id="spnFinish" runat="server"></span>
<dx:ASPxButton ID="btnFinish" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
</dx:ASPxPageControl>
<dx:ASPxPopupControl ID="popupControl" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</form></body></html>

<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.ImportData" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<asp:HiddenField ID="hdnTableName" runat="server" />
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<dx:ASPxPageControl ID="pgUpload" runat="server">
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="ASPxRoundPanel2" runat="server">
<span id="spnSelectFile" runat="server"></span>
<span id="spnFile" runat="server"></span>
<asp:FileUpload ID="FileUpload1" runat="server" />
<asp:Label ID="lblUploadError" runat="server" />
<dx:ASPxButton ID="btnUpload" runat="server" OnClick="btnUpload_Click" />
</dx:ASPxRoundPanel>
</dx:TabPage>
</dx:ASPxPageControl>
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
<dx:ASPxCallback ID="ASPxCallback1" runat="server" OnCallback="ASPxCallback1_Callback" />
<dx:ASPxCallback ID="timerCallback" runat="server" OnCallback="timerCallback_Callback" />
<dx:ASPxTimer ID="ASPxTimer1" runat="server" />
<input type="hidden" id="hdnCancelEdit" runat="server" />
<dx:ASPxPageControl ID="pageControl" runat="server">
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="ASPxRoundPanel3" runat="server">
<span id="spnSelectTable" runat="server"></span>
<dx:ASPxComboBox ID="cbTableName" runat="server" />
<dx:ASPxButton ID="ASPxButton2" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="ASPxRoundPanel4" runat="server">
<span id="spnSelectLinkFields" runat="server"></span>
</dx:ASPxRoundPanel>
<dx:ASPxRoundPanel ID="pnlContacts" runat="server">
<dx:ASPxGridView ID="gridContact" runat="server" />
</dx:ASPxRoundPanel>
<dx:ASPxRoundPanel ID="pnlCompany" runat="server">
<dx:ASPxGridView ID="gridCompany" runat="server" />
</dx:ASPxRoundPanel>
<dx:ASPxRoundPanel ID="pnlGroup" runat="server">
<dx:ASPxGridView ID="gridGroup" runat="server" />
</dx:ASPxRoundPanel>
<dx:ASPxRoundPanel ID="pnlOpp" runat="server">
<dx:ASPxGridView ID="gridOpp" runat="server" />
<dx:ASPxButton ID="ASPxButton3" runat="server" />
<dx:ASPxButton ID="ASPxButton4" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="ASPxRoundPanel5" runat="server">
<dx:ASPxGridView ID="gridTableMap" runat="server" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowInserting="ASPxGridView1_RowInsering" OnRowDeleting="ASPxGridView1_RowDeleting" OnCellEditorInitialize="grid_CellEditorInitialize" />
<dx:ASPxButton ID="ASPxButton5" runat="server" />
<dx:ASPxButton ID="ASPxButton1" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="ASPxRoundPanel6" runat="server">
<span id="spnDupeCheck" runat="server"></span>
<dx:ASPxComboBox ID="cbDuplicateAction" runat="server" />
<dx:ASPxButton ID="ASPxButton6" runat="server" />
<dx:ASPxButton ID="ASPxButton7" runat="server" />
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
<dx:ASPxProgressBar ID="ASPxProgressBar1" runat="server" />
<dx:ASPxButton ID="btnBackProgress" runat="server" />
<dx:ASPxButton ID="btnNextProgress" runat="server" />
<dx:ASPxValidationSummary ID="ASPxValidationSummary3" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
<dx:TabPage runat="server">
<dx:ASPxRoundPanel ID="pnlFinish" runat="server">
<span id="spnFinish1" runat="server"></span>
<span id="spnFinish2" runat="server"></span>
<dx:ASPxButton ID="btnFinish" runat="server" />
</dx:ASPxRoundPanel>
</dx:TabPage>
</dx:ASPxPageControl>
<dx:ASPxPopupControl ID="popupControl" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</form></body></html>

<%@ Page Language="C#" MasterPageFile="Layout.Master" Inherits="ActMailmerge.Web.Controls.MailMerge" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
<asp:HiddenField ID="hdnErrTemplate" runat="server" />
<asp:HiddenField ID="hdnErrRecord" runat="server" />
<asp:HiddenField ID="hdnFileData" runat="server" />
<asp:HiddenField ID="hdnLastPageUrl" runat="server" />
<asp:HiddenField ID="hdnFileName" runat="server" />
<dx:ASPxTimer ID="myTimer" runat="server" />
<dx:ASPxCallback ID="timerCallback" runat="server" OnCallback="timerCallback_Callback" />
<dx:ASPxCallback ID="ASPxCallback1" runat="server" ClientInstanceName="ASPxCallback1" OnCallback="ASPxCallback1_Callback" />
<script type="text/javascript">
function download(data, name) { var a = document.createElement('a'); a.href = data; a.download = name; document.body.appendChild(a); a.click(); document.body.removeChild(a); }
</script>
<asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
<dx:ASPxPageControl ID="pageControl" runat="server">
  <dx:TabPage runat="server">
    <dx:ASPxRoundPanel ID="ASPxRoundPanel3" runat="server">
      <dx:ASPxComboBox ID="cbMergeType" runat="server" />
      <span id="lblTemplate" runat="server"></span>
      <dx:ASPxTextBox ID="txtTemplate" runat="server" />
      <dx:ASPxButton ID="btnBrowse" runat="server" OnClientClick="return false;" />
      <dx:ASPxButton ID="btnNextInitial" runat="server" OnClientClick="return false;" />
    </dx:ASPxRoundPanel>
  </dx:TabPage>
  <dx:TabPage runat="server">
    <dx:ASPxRoundPanel ID="ASPxRoundPanel1" runat="server">
      <span id="lblContactSelection" runat="server"></span>
      <dx:ASPxRadioButtonList ID="lstMergeType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="OnSelectedIndexChanged" />
      <div id="grpRecordSelection" runat="server" visible="false"><dx:ASPxComboBox ID="cbRecord" runat="server" /></div>
      <dx:ASPxButton ID="btnBackTabContactSelection" runat="server" OnClientClick="return false;" />
      <dx:ASPxButton ID="btnNextTabContactSelection" runat="server" OnClientClick="return false;" />
    </dx:ASPxRoundPanel>
  </dx:TabPage>
  <dx:TabPage runat="server">
    <dx:ASPxRoundPanel ID="ASPxRoundPanel5" runat="server">
      <dx:ASPxTextBox ID="tbSubject" runat="server" />
    </dx:ASPxRoundPanel>
    <dx:ASPxRoundPanel ID="ASPxRoundPanel13" runat="server">
      <span id="spnCC" runat="server"></span>
      <dx:ASPxTextBox ID="tbCCAddress" runat="server" />
      <dx:ASPxTextBox ID="tbBCCAddress" runat="server" />
      <dx:ASPxButton ID="Aspxbutton5" runat="server" OnClientClick="return false;" />
      <dx:ASPxButton ID="Aspxbutton6" runat="server" OnClientClick="return false;" />
    </dx:ASPxRoundPanel>
  </dx:TabPage>
  <dx:TabPage runat="server">
    <dx:ASPxRoundPanel ID="ASPxRoundPanel6" runat="server">
      <span id="lblAttachmentIntro" runat="server"></span>
      <dx:ASPxUploadControl ID="uploadControl" runat="server" OnFileUploadComplete="ASPxUploadControl1_FileUploadComplete" />
      <dx:ASPxButton ID="btnDelete" runat="server" OnClick="btnDelete_Click" />
      <dx:ASPxListBox ID="lbAttachments" runat="server" OnCallback="ASPxListBox1_Callback" />
      <dx:ASPxButton ID="Aspxbutton7" runat="server" OnClientClick="return false;" />
      <dx:ASPxButton ID="Aspxbutton8" runat="server" OnClientClick="return false;" />
    </dx:ASPxRoundPanel>
  </dx:TabPage>
  <dx:TabPage runat="server">
    <dx:ASPxRoundPanel ID="ASPxRoundPanel4" runat="server">
      <dx:ASPxComboBox ID="cbRecordHistory" runat="server" />
      <dx:ASPxButton ID="Aspxbutton3" runat="server" OnClientClick="return false;" />
      <dx:ASPxButton ID="Aspxbutton4" runat="server" OnClientClick="return false;" />
    </dx:ASPxRoundPanel>
  </dx:TabPage>
  <dx:TabPage runat="server">
    <dx:ASPxRoundPanel ID="ASPxRoundPanel2" runat="server">
      <span id="lblConfirmation" runat="server"></span>
      <dx:ASPxButton ID="btnBackTabConfirmation" runat="server" OnClientClick="return false;" />
      <dx:ASPxButton ID="btnNextTabConfirmation" runat="server" OnClientClick="ASPxCallback1.PerformCallback(''); return false;" />
    </dx:ASPxRoundPanel>
  </dx:TabPage>
  <dx:TabPage runat="server">
    <dx:ASPxRoundPanel ID="pnlProgress" runat="server">
      <span id="spnProgress" runat="server"></span>
      <dx:ASPxProgressBar ID="ASPxProgressBar1" runat="server" />
      <dx:ASPxMemo ID="memoLog" runat="server" />
      <dx:ASPxButton ID="ASPxButton1" runat="server" OnClientClick="return false;" />
      <dx:ASPxButton ID="ASPxButton2" runat="server" OnClientClick="return false;" />
      <dx:ASPxValidationSummary ID="ASPxValidationSummary3" runat="server" />
    </dx:ASPxRoundPanel>
  </dx:TabPage>
  <dx:TabPage runat="server">
    <dx:ASPxRoundPanel ID="pnlFinish" runat="server">
      <span id="spnConfirm" runat="server"></span>
      <dx:ASPxButton ID="btnDownload" runat="server" OnClick="btnDownload_Click" />
      <span id="spnFinish" runat="server"></span>
      <dx:ASPxButton ID="btnFinish" runat="server" OnClientClick="history.back(); return false;" />
    </dx:ASPxRoundPanel>
  </dx:TabPage>
</dx:ASPxPageControl>
</ContentTemplate></asp:UpdatePanel>
</asp:Content>

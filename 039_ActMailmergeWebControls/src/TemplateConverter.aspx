<%@ Page Language="C#" MasterPageFile="~/Site.Master" Inherits="ActMailmerge.Web.Controls.TemplateConverter" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
<asp:HiddenField ID="hdnLastPageUrl" runat="server" />
<dx:ASPxTimer ID="myTimer" runat="server" />
<dx:ASPxCallback ID="timerCallback" runat="server" OnCallback="timerCallback_Callback" />
<dx:ASPxCallback ID="ASPxCallback1" runat="server" ClientInstanceName="ASPxCallback1" OnCallback="ASPxCallback1_Callback" />
<asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
<dx:ASPxPageControl ID="pageControl" runat="server">
  <dx:TabPage runat="server">
    <dx:ASPxRoundPanel ID="ASPxRoundPanel2" runat="server">
      <span id="lblConfirmation" runat="server"></span>
      <dx:ASPxCheckBox ID="ckbOverwrite" runat="server" />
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
      <span id="spnFinish" runat="server"></span>
      <dx:ASPxButton ID="btnFinish" runat="server" OnClientClick="history.back(); return false;" />
    </dx:ASPxRoundPanel>
  </dx:TabPage>
</dx:ASPxPageControl>
</ContentTemplate></asp:UpdatePanel>
</asp:Content>

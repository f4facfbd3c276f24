<%@ Page Language="C#" MasterPageFile="~/MasterPages/Common.Site.Master" Inherits="ActMailmerge.Web.Controls.EmailSettings" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
<asp:HiddenField ID="hdnOAuthSiteUrl" runat="server" />
<asp:HiddenField ID="hdnLastPageUrl" runat="server" />
<asp:HiddenField ID="hdnUrlMicrosoft" runat="server" />
<asp:HiddenField ID="hdnUrlGoogle" runat="server" />
<asp:HiddenField ID="hdnAccessToken" runat="server" />
<asp:HiddenField ID="hdnRefreshToken" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
<dx:ASPxPageControl ID="pageControl" runat="server">
  <dx:TabPage runat="server">
    <dx:ASPxRoundPanel ID="ASPxRoundPanel3" runat="server">
      <dx:ASPxRoundPanel ID="ASPxRoundPanel13" runat="server">
        <span id="lblFullName" runat="server"></span> <dx:ASPxTextBox ID="tbFullName" runat="server" />
        <span id="lblEmailAddress" runat="server"></span> <dx:ASPxTextBox ID="tbEmailAddress" runat="server" />
      </dx:ASPxRoundPanel>
      <dx:ASPxRoundPanel ID="ASPxRoundPanel1" runat="server">
        <span id="lblSelectAccountType" runat="server"></span>
        <dx:ASPxRadioButtonList ID="lbEmailType" runat="server">
          <Items><dx:ListEditItem Text="SMTP" Value="0" /><dx:ListEditItem Text="Google" Value="1" /><dx:ListEditItem Text="Microsoft" Value="2" /></Items>
        </dx:ASPxRadioButtonList>
        <dx:ASPxPageControl ID="ASPxPageControl1" runat="server">
          <dx:TabPage runat="server">
            <span id="lblServerAddress" runat="server"></span> <dx:ASPxTextBox ID="tbSMTPServer" runat="server" />
            <dx:ASPxButton ID="btnTestSmtp" runat="server" Text="Test Connection" OnClick="btnTestSmtp_Click" />
            <span id="lblUsername" runat="server"></span> <dx:ASPxTextBox ID="tbUsername" runat="server" />
            <span id="lblPassword" runat="server"></span> <asp:TextBox ID="tbPassword" runat="server" TextMode="Password" />
            <span id="lblPort" runat="server"></span> <dx:ASPxSpinEdit ID="nudPort" runat="server" />
            <span id="lblEncryptionType" runat="server"></span>
            <dx:ASPxRadioButtonList ID="lbEncryption" runat="server">
              <Items><dx:ListEditItem Text="None" Value="0" /><dx:ListEditItem Text="SSL" Value="1" /><dx:ListEditItem Text="TLS" Value="2" /></Items>
            </dx:ASPxRadioButtonList>
          </dx:TabPage>
          <dx:TabPage runat="server">
            <dx:ASPxButton ID="btnGoogle" runat="server" OnClick="btnGoogle_Click" />
            <dx:ASPxButton ID="btnTestGoogle" runat="server" OnClick="btnTestGoogle_Click" />
          </dx:TabPage>
          <dx:TabPage runat="server">
            <dx:ASPxButton ID="btnMicrosoft" runat="server" OnClick="btnMicrosoft_Click" />
            <dx:ASPxButton ID="btnTestMicrosoft" runat="server" OnClick="btnTestMicrosoft_Click" />
          </dx:TabPage>
        </dx:ASPxPageControl>
      </dx:ASPxRoundPanel>
      <span id="lblVersion" runat="server"></span>
      <dx:ASPxButton ID="btnBack" runat="server" Text="Back" OnClientClick="history.back(); return false;" />
      <dx:ASPxButton ID="btnSave" runat="server" OnClick="btnSave_Click" />
    </dx:ASPxRoundPanel>
  </dx:TabPage>
</dx:ASPxPageControl>
</ContentTemplate></asp:UpdatePanel>
</asp:Content>

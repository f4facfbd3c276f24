<%@ Page Language="C#" AutoEventWireup="false" Inherits="PrinoLio.Web.Preferences" %>
<html>
<head id="Head1" runat="server"><title>Preferences</title></head>
<body>
<form id="Form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:Image ID="imgLogo" runat="server" AlternateText="PrinoLio" />
  <asp:Label ID="lblCredentials" runat="server" />
  <asp:HiddenField ID="accountId" runat="server" />
  <asp:HiddenField ID="actUserId" runat="server" />
  <asp:TextBox ID="email" runat="server" />
  <asp:DropDownList ID="location" runat="server" AutoPostBack="true" OnSelectedIndexChanged="location_SelectedIndexChanged" />
  <asp:LinkButton ID="lnkChange" runat="server" Text="Disconnect" OnClick="lnkChange_Click" />
  <asp:TextBox ID="mmKey" runat="server" />
  <asp:TextBox ID="mmSecret" runat="server" TextMode="Password" />
  <asp:TextBox ID="maxSend" runat="server" />
  <asp:TextBox ID="actPass" runat="server" TextMode="Password" />
  <asp:Panel ID="pnlUpdateUrl" runat="server">The CRM address of your account differs from this one; save to update it.</asp:Panel>
  <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
  <asp:LinkButton ID="lnkTrial" runat="server" Text="Start a trial" OnClick="lnkTrial_Click" />
  <asp:Panel ID="pnlInTrial" runat="server">
    <asp:LinkButton ID="lnkCreateAcc" runat="server" Text="Create an account" OnClick="lnkCreateAcc_Click" />
  </asp:Panel>
  <asp:Panel ID="pnlInTrialEU" runat="server">
    <asp:LinkButton ID="lnkNewAccountAssistance" runat="server" Text="Ask for an account" OnClick="lnkNewAccountAssistance_Click" />
  </asp:Panel>
  <asp:Panel ID="pnlLiveAccount" runat="server">
    <asp:LinkButton ID="lnkTerms" runat="server" Text="Terms" OnClick="lnkTerms_Click" />
    <asp:LinkButton ID="lnkPrivacy" runat="server" Text="Privacy" OnClick="lnkPrivacy_Click" />
  </asp:Panel>
</form>
</body>
</html>

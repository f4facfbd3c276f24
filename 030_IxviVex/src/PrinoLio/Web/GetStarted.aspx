<%@ Page Language="C#" AutoEventWireup="false" Inherits="PrinoLio.Web.GetStarted" %>
<html>
<head id="Head1" runat="server"><title>Get started</title></head>
<body>
<form id="Form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:Image ID="imgLogo" runat="server" AlternateText="PrinoLio" />
  <asp:Label ID="userMessage" runat="server" />
  <asp:Label ID="lblOne" runat="server" Text="1. Database" ForeColor="Gray" />
  <asp:Label ID="lblTwo" runat="server" Text="2. Your details" ForeColor="Gray" />
  <asp:Label ID="lblThree" runat="server" Text="3. SMS account" ForeColor="Gray" />
  <asp:Label ID="lblATHeading" runat="server" />
  <asp:Label ID="lblATDescription" runat="server" />
  <asp:Button ID="btnAT" runat="server" Text="Contoso Messaging" OnClick="btnAT_Click" />
  <asp:Label ID="lblMyDetailsHeading" runat="server" />
  <asp:Label ID="lblMyDetailsDescription" runat="server" />
  <asp:TextBox ID="email" runat="server" />
  <asp:TextBox ID="actPass" runat="server" TextMode="Password" />
  <asp:DropDownList ID="location" runat="server" AutoPostBack="true" OnSelectedIndexChanged="location_SelectedIndexChanged" />
  <asp:LinkButton ID="lnkChange" runat="server" Text="Change region" OnClick="lnkChange_Click" />
  <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
  <asp:Label ID="lblTrial" runat="server" />
  <asp:Panel ID="pnlCreateTrial" runat="server">
    <asp:Button ID="btnNewTrial" runat="server" Text="Start a trial" OnClick="btnNewTrial_Click" />
  </asp:Panel>
  <asp:Panel ID="pnlInTrial" runat="server">
    <asp:LinkButton ID="lnkPlan" runat="server" Text="Choose a plan" OnClick="lnkPlan_Click" />
    <asp:LinkButton ID="lnkPlan1" runat="server" Text="Choose a plan" OnClick="lnkPlan_Click" />
    <asp:LinkButton ID="lnkPlan2" runat="server" Text="Choose a plan" OnClick="lnkPlan_Click" />
  </asp:Panel>
  <asp:Panel ID="pnlInTrialEU" runat="server">
    <asp:LinkButton ID="lnkPlanEU" runat="server" Text="Choose a plan" OnClick="lnkPlan_Click" />
    <asp:LinkButton ID="lnkPlanEU2" runat="server" Text="Choose a plan" OnClick="lnkPlan_Click" />
  </asp:Panel>
  <asp:Panel ID="pnlLiveAccount" runat="server">Your SMS account is live.</asp:Panel>
  <asp:Panel ID="pnlPrivacyTerms" runat="server">
    <asp:LinkButton ID="lnkTerms" runat="server" Text="Terms" OnClick="lnkTerms_Click" />
    <asp:LinkButton ID="lnkPrivacy" runat="server" Text="Privacy" OnClick="lnkPrivacy_Click" />
  </asp:Panel>
  <asp:Panel ID="pnlProductDescription" runat="server">PrinoLio sends SMS from the CRM.</asp:Panel>
  <asp:Panel ID="pnlSetupComplete" runat="server">Setup is complete.</asp:Panel>
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZalveZo.Default" %>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server">
<ContentTemplate>
<asp:Wizard ID="Wizard1" runat="server" DisplaySideBar="false" OnActiveStepChanged="Wizard1_ActiveStepChanged" OnFinishButtonClick="OnFinishButtonClick">
  <WizardSteps>
    <asp:WizardStep ID="stepWelcome" runat="server" Title="Welcome" StepType="Start">
      <asp:Label ID="lblWelcome" runat="server" /><br />
      <asp:Label ID="lblTrialMode" runat="server" Text="Trial mode" /><br />
      <asp:Label ID="lblDaysLeft" runat="server" /><br />
      <asp:Label ID="lblPurchaseLink" runat="server" /><br />
      <asp:HyperLink ID="lnkPurchaseLink" runat="server" />
    </asp:WizardStep>
    <asp:WizardStep ID="stepEnterSerial" runat="server" Title="Enter serial">
      <asp:Label ID="lblLicenseKey" runat="server" Text="License key" />
      <asp:TextBox ID="tbLicenseKey" runat="server" /><br />
      <asp:Label ID="lblEnterSerial" runat="server" />
    </asp:WizardStep>
    <asp:WizardStep ID="stepManageUsers" runat="server" Title="Manage users" StepType="Finish">
      <asp:Label ID="lblPleaseSpecifyUsers" runat="server" Text="Please specify the users" /><br />
      <asp:Label ID="lblDisplayUsedLicenses" runat="server" Text="Used licenses" /> <asp:Label ID="lblUsedLicenses" runat="server" /><br />
      <asp:Label ID="lblDisplayTotalLicenses" runat="server" Text="Total licenses" /> <asp:Label ID="lblTotalLicenses" runat="server" /><br />
      <asp:Label ID="lblDisplayLicenseExpire" runat="server" Text="License expires in" /> <asp:Label ID="lblLicenseExpire" runat="server" /><br />
      <asp:Label ID="lblUser" runat="server" Text="User" /> <asp:DropDownList ID="cbUsers" runat="server" />
      <asp:Button ID="btnAdd" runat="server" Text="Add" OnClick="btnAdd_Click" />
      <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" />
      <asp:GridView ID="GridView1" runat="server" OnRowCreated="GridView1_RowCreated" />
    </asp:WizardStep>
  </WizardSteps>
</asp:Wizard>
</ContentTemplate>
</asp:UpdatePanel>
</form>
</body>
</html>

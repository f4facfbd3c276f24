<%@ Page Language="C#" AutoEventWireup="false" Inherits="PrinoLio.Web.Help" %>
<html>
<head id="Head1" runat="server"><title>Help</title></head>
<body>
<form id="Form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:Image ID="imgLogo" runat="server" AlternateText="PrinoLio" />
  Region: <asp:Label ID="lblRegion" runat="server" />
  CRM web API: <asp:Label ID="actUrl" runat="server" />
  Database: <asp:Label ID="actDbName" runat="server" />
  User: <asp:Label ID="actUser" runat="server" />
  <asp:HyperLink ID="toSMSSupport" runat="server" Text="SMS support" />
  <asp:HyperLink ID="toSMSSupportFr" runat="server" Text="Assistance SMS" />
  <asp:HyperLink ID="toActSupport" runat="server" Text="CRM support" />
  <asp:HyperLink ID="toActSupportFr" runat="server" Text="Assistance CRM" />
  <asp:HyperLink ID="toActPhone" runat="server" Text="CRM support phone" />
  <asp:HyperLink ID="toActPhoneFr" runat="server" Text="CRM support phone (fr)" />
  <asp:HyperLink ID="toMMSupport" runat="server" Text="Messaging support" />
  <asp:HyperLink ID="toMMSupportFr" runat="server" Text="Messaging support (fr)" />
</form>
</body>
</html>

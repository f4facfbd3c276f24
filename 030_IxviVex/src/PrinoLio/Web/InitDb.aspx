<%@ Page Language="C#" AutoEventWireup="false" Inherits="PrinoLio.Web.InitDb" %>
<html>
<head id="Head1" runat="server"><title>Initialise the database</title></head>
<body>
<form id="Form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:Image ID="imgLogo" runat="server" AlternateText="PrinoLio" />
  <asp:Label ID="userMessage" runat="server" />
  <asp:Button ID="btnSave" runat="server" Text="Initialise" OnClick="btnSave_Click" />
</form>
</body>
</html>

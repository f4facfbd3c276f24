<%@ Page Language="C#" AutoEventWireup="false" Inherits="LeadCaptureWeb.LeadCaptureTabPage" %>
<html>
<head><title>Lead Capture</title></head>
<body>
<form id="form1" runat="server">
  <input type="button" id="btnCreateWebForm" runat="server" class="button" />
  <input type="button" id="btnGetLeads" runat="server" class="button" />
  <select id="selectBox" runat="server"></select>
  <input type="text" id="previewFirstName" runat="server" />
  <input type="text" id="previewLastName" runat="server" />
  <input type="text" id="previewEmail" runat="server" />
  <input type="text" id="previewPhone" runat="server" />
  <input type="text" id="previewCompany" runat="server" />
  <input type="button" id="btnViewHTML" runat="server" />
  <asp:Button ID="btnRefresh" runat="server" Text="Refresh" OnClick="btnRefresh_Click" />
</form>
</body>
</html>

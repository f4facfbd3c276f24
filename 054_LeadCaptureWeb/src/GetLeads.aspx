<%@ Page Language="C#" AutoEventWireup="false" Inherits="LeadCaptureWeb.GetLeads" %>
<html>
<head><title>Get Leads</title></head>
<body>
<form id="form1" runat="server">
  <span id="lbltext" runat="server"></span>
</form>
</body>
</html>

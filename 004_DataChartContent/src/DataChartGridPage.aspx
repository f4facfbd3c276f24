<%@ Page Language="C#" AutoEventWireup="false" Inherits="DataChartContent.DataChartGridPage" %>
<%@ Register Assembly="Infragistics.Shared" Namespace="Infragistics.Web.UI.GridControls" TagPrefix="ig" %>
<html>
<head><title>Data Chart</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server">
<ContentTemplate>
  <ig:WebDataGrid ID="Grid" runat="server" />
</ContentTemplate>
</asp:UpdatePanel>
</form>
</body>
</html>

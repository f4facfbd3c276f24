<%@ Page Language="C#" AutoEventWireup="false" Inherits="DataChartContent.DataChartFilterDialog" %>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
  <div id="gennedControlDiv" runat="server"></div>
  <input type="hidden" id="hdnFiltValue0" runat="server" />
  <input type="hidden" id="hdnFiltValue1" runat="server" />
  <input type="hidden" id="hdnFiltValue2" runat="server" />
  <input type="hidden" id="hdnFiltValue3" runat="server" />
  <input type="hidden" id="hdnFiltValue4" runat="server" />
  <input type="hidden" id="hdnFiltValue5" runat="server" />
  <input type="hidden" id="hdnFiltValue6" runat="server" />
  <input type="hidden" id="hdnFiltValue7" runat="server" />
  <input type="hidden" id="hdnFiltValue8" runat="server" />
  <input type="hidden" id="hdnFiltValue9" runat="server" />
  <input type="button" id="btnOk" runat="server" onserverclick="btnOk_Click" />
  <input type="button" id="btnCancel" runat="server" onserverclick="btnCancel_Click" />
</form>
</body>
</html>

<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.LayoutUpload" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<div id="data" runat="server"></div>
</form></body></html>

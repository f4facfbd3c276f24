<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.BRADEVIOGrid" %>
<html><body>
<form id="form1" runat="server">
<asp:Button ID="ctl00_pageContent_btnRefresh" runat="server" OnClick="Reload_Page" style="display:none" />
<asp:PlaceHolder ID="PlaceHolder1" runat="server" />
</form>
</body></html>

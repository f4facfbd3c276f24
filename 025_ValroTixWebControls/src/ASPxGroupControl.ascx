<%@ Control Language="C#" Inherits="ValroTix.Web.Controls.ASPxGroupControl" %>
<fieldset><legend><asp:Label ID="Label1" runat="server" /></legend><asp:PlaceHolder ID="PlaceHolder1" runat="server" /></fieldset>

<%@ Control Language="C#" Inherits="ValroTix.Web.Controls.ValroTixLayoutItem" %>
<asp:Label ID="Label1" runat="server" /><div id="ControlDiv" runat="server"><asp:PlaceHolder ID="PlaceHolder1" runat="server" /></div>

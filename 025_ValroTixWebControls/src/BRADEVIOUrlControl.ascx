<%@ Control Language="C#" Inherits="ValroTix.Web.Controls.BRADEVIOUrlControl" %>
<dx:ASPxTextBox ID="ASPxTextBox1" runat="server" />

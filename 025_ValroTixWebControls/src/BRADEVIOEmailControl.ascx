<%@ Control Language="C#" Inherits="ValroTix.Web.Controls.BRADEVIOEmailControl" %>
<dx:ASPxTextBox ID="ASPxTextBox1" runat="server" />

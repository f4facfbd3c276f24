<%@ Control Language="C#" Inherits="ValroTix.Web.Controls.Controls.BRADEVIOLayoutGroup" %>
<asp:PlaceHolder ID="phControls" runat="server" /> <dx:ASPxButton ID="btnAddRow" runat="server" OnClick="btnAddRow_Click" />

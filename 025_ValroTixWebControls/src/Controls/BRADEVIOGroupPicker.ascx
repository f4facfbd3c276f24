<%@ Control Language="C#" Inherits="ValroTix.Web.Controls.Controls.BRADEVIOGroupPicker" %>
<dx:ASPxCallback ID="GroupLinkCallback" runat="server" OnCallback="GroupLinkCallback_Callback" />
<asp:HiddenField ID="tbTableName" runat="server" />
<asp:TextBox ID="ASPxTextBox1" runat="server" ReadOnly="true" />
<asp:Button ID="Button1" runat="server" Text="X" OnClick="Button1_Click" />
<asp:Button ID="Button2" runat="server" Text="..." />

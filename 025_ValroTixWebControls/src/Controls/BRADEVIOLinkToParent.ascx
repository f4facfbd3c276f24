<%@ Control Language="C#" Inherits="ValroTix.Web.Controls.Controls.BRADEVIOLinkToParent" %>
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
<asp:HiddenField ID="tbParentTableName" runat="server" />
<asp:TextBox ID="ASPxTextBox1" runat="server" ReadOnly="true" />
<asp:Button ID="Button1" runat="server" Text="X" OnClick="Button1_Click" /> <asp:Button ID="Button2" runat="server" Text="..." />
</ContentTemplate></asp:UpdatePanel>

<%@ Control Language="C#" Inherits="ValroTix.Web.Controls.Controls.BRADEVIOCompanyPicker" %>
<dx:ASPxCallback ID="CompanyLinkCallback" runat="server" OnCallback="CompanyLinkCallback_Callback" />
<asp:HiddenField ID="tbTableName" runat="server" />
<asp:TextBox ID="ASPxTextBox1" runat="server" ReadOnly="true" />
<asp:Button ID="Button1" runat="server" Text="X" OnClick="Button1_Click" />
<asp:Button ID="Button2" runat="server" Text="..." />

<%@ Control Language="C#" Inherits="ValroTix.Web.Controls.Controls.BRADEVIOActivityControl" %>
<dx:ASPxCallback ID="GenLinkCallback" runat="server" OnCallback="GenLinkCallback_Callback" />
<asp:HiddenField ID="tbTableName" runat="server" />
<asp:HiddenField ID="tbContactIDs" runat="server" />
<asp:HiddenField ID="tbPickerType" runat="server" />
<asp:TextBox ID="ASPxTextBox1" runat="server" ReadOnly="true" />
<asp:Button ID="Button1" runat="server" Text="X" OnClick="Button1_Click" />

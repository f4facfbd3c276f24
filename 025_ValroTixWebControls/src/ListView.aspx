<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.ListView" %>
<asp:Content ContentPlaceHolderID="pageContent" runat="server">
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
<asp:Button ID="ctl00_pageContent_btnRefresh" runat="server" OnClick="Reload_Page" style="display:none" />
<asp:PlaceHolder ID="PlaceHolder1" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</asp:Content>

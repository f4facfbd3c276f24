<%@ Page Language="C#" Inherits="ActMailmerge.Web.Controls.GenericMerge" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="HtmlForm" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate><span id="lblInfo" runat="server"></span></ContentTemplate></asp:UpdatePanel>
<asp:Button ID="btnTriggerDownload" runat="server" Text="Download" OnClick="btnTriggerDownload_Click" style="display: none" />
</form>
</body>
</html>

<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.EditRecord" %>
<html><body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<dx:ASPxLabel ID="lblLayout" runat="server" /> <dx:ASPxComboBox ID="cbLayout" runat="server" />
<dx:ASPxButton ID="btnApplyLayout" runat="server" OnClick="btnApplyLayout_Click" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
<asp:PlaceHolder ID="PlaceHolder1" runat="server" />
</ContentTemplate></asp:UpdatePanel>
<asp:HiddenField ID="ParentRecordID" runat="server" />
<dx:ASPxButton ID="btnCancel" runat="server" />
<dx:ASPxButton ID="btnOK" runat="server" OnClick="btnOK_Click" />
</form>
</body></html>

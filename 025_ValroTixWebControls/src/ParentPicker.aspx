<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.ParentPicker" %>
<html><body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="updatePanel" runat="server"><ContentTemplate>
<asp:HiddenField ID="CurrentTableName" runat="server" />
<asp:HiddenField ID="HiddenField1" runat="server" />
<asp:Button ID="btnSaveColumns" runat="server" OnClick="btnSaveColumns_Click" style="display:none" />
<span id="lblShowRecords" runat="server"></span>
<dx:ASPxComboBox ID="cbLinkType" runat="server" AutoPostBack="true" />
<dx:ASPxButton ID="btnCustomizeColumns" runat="server" />
<dx:ASPxGridView ID="ASPxGridView1" runat="server" OnSelectionChanged="ASPxGridView1_SelectionChanged" />
<asp:Button ID="btnCancel" runat="server" OnClientClick="window.close(); return false;" />
<asp:Button ID="btnOK" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</form>
</body></html>

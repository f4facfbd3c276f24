<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.GroupPicker" %>
<html><body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
<input type="hidden" id="pageRefresh" runat="server" />
<dx:ASPxCallback ID="SearchCallback1" runat="server" ClientInstanceName="SearchCallback1" OnCallback="SearchCallback_Callback" />
<span id="lblSearch" runat="server"></span> <input type="text" id="txtSearch" />
<asp:Button ID="btnSearch" runat="server" Text="Search" OnClientClick="SearchCallback1.PerformCallback(document.getElementById('txtSearch').value); return false;" />
<span id="lblContactList" runat="server"></span>
<dx:ASPxGridView ID="ASPxGridView1" runat="server" ClientInstanceName="grid1" OnRowDeleting="grid1_RowDeleting" />
<asp:Button ID="btnAdd" runat="server" Text="&gt;" OnClientClick="grid1.DeleteRow(grid1.GetFocusedRowIndex()); return false;" />
<asp:Button ID="btnRemove" runat="server" Text="&lt;" OnClientClick="grid2.DeleteRow(grid2.GetFocusedRowIndex()); return false;" />
<asp:Button ID="btnAddAll" runat="server" Text="&gt;&gt;" OnClientClick="grid2.PerformCallback('1'); return false;" />
<asp:Button ID="btnRemoveAll" runat="server" Text="&lt;&lt;" OnClientClick="grid2.PerformCallback('0'); return false;" />
<span id="lblSelected" runat="server"></span>
<dx:ASPxGridView ID="ASPxGridView2" runat="server" ClientInstanceName="grid2" OnRowDeleting="grid2_RowDeleting" OnCustomCallback="grid2_CustomCallback" />
<asp:Button ID="btnCancel" runat="server" OnClientClick="window.close(); return false;" />
<asp:Button ID="btnOK" runat="server" OnClick="ButtonOK_Click" />
</form>
</body></html>

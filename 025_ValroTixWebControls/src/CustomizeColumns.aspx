<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.CustomizeColumns" %>
<html><body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<input type="hidden" id="pageRefresh" runat="server" />
<dx:ASPxCallback ID="ASPxCallback1" runat="server" ClientInstanceName="ASPxCallback1" OnCallback="ASPxCallback1_Callback" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
<span id="spnRecType" runat="server"></span> <dx:ASPxComboBox ID="cbRecordType" runat="server" AutoPostBack="true" />
<span id="lblActFields" runat="server"></span> <span id="spnAvField" runat="server"></span>
<dx:ASPxGridView ID="ASPxGridView1" runat="server" ClientInstanceName="grid1" OnRowDeleting="grid1_RowDeleting" />
<asp:Button ID="btnAdd" runat="server" Text="&gt;" OnClientClick="grid1.DeleteRow(grid1.GetFocusedRowIndex()); return false;" />
<asp:Button ID="btnRemove" runat="server" Text="&lt;" OnClientClick="grid2.DeleteRow(grid2.GetFocusedRowIndex()); return false;" />
<asp:Button ID="btnAddAll" runat="server" Text="&gt;&gt;" OnClientClick="grid2.PerformCallback('1'); return false;" />
<asp:Button ID="btnRemoveAll" runat="server" Text="&lt;&lt;" OnClientClick="grid2.PerformCallback('0'); return false;" />
<span id="lblSelectedFields" runat="server"></span>
<dx:ASPxGridView ID="ASPxGridView2" runat="server" ClientInstanceName="grid2" OnRowDeleting="grid2_RowDeleting" OnCustomCallback="grid2_CustomCallback" />
<dx:ASPxButton ID="btnMoveUp" runat="server" OnClick="btnMoveUp_Click" />
<dx:ASPxButton ID="btnMoveDown" runat="server" OnClick="btnMoveDown_Click" />
<asp:Button ID="btnAddContactCompany" runat="server" OnClick="ButtonAdd_Click" />
</ContentTemplate></asp:UpdatePanel>
<asp:Button ID="btnCancel" runat="server" OnClientClick="window.close(); return false;" />
<asp:Button ID="btnOK" runat="server" OnClientClick="ASPxCallback1.PerformCallback(''); return false;" OnClick="ButtonOK_Click" />
</form>
</body></html>

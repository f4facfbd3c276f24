<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.QueryEditor" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<asp:HiddenField ID="hdnTableName" runat="server" />
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
<dx:ASPxCallback ID="OpenFileCallback" runat="server" OnCallback="OpenFileCallback_Callback" />
<dx:ASPxButton ID="btnNew" runat="server" />
<dx:ASPxButton ID="btnOpen" runat="server" />
<dx:ASPxButton ID="ASPxButton1" runat="server" />
<dx:ASPxPageControl ID="tabControl" runat="server">
<dx:TabPage runat="server">
<dx:ASPxGridView ID="gridCriteria" runat="server" OnCellEditorInitialize="grid_OnCellEditorInitialize" OnRowUpdating="grid_OnRowUpdating" />
<dx:ASPxButton ID="btnAdd" runat="server" />
<dx:ASPxButton ID="btnEdit" runat="server" />
<dx:ASPxButton ID="btnMoveUp" runat="server" OnClick="btnMoveUp_OnClick" />
<dx:ASPxButton ID="btnMoveDown" runat="server" OnClick="btnMoveDown_OnClick" />
<dx:ASPxButton ID="btnRemove" runat="server" OnClick="btnDelete_OnClick" />
<dx:ASPxButton ID="btnRemoveAll" runat="server" OnClick="btnDeleteAll_OnClick" />
<dx:ASPxButton ID="btnPreview" runat="server" OnClick="btnPreview_OnClick" />
</dx:TabPage>
<dx:TabPage runat="server"><asp:PlaceHolder ID="PlaceHolder1" runat="server" /></dx:TabPage>
</dx:ASPxPageControl>
<dx:ASPxButton ID="btnSave" runat="server" />
<dx:ASPxButton ID="btnClose" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</form></body></html>

<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.ManageTables" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
<dx:ASPxCallback ID="DeleteTableCallback" runat="server" OnCallback="DeleteTableCallback_Callback" />
<dx:ASPxCallback ID="DeleteFieldCallback" runat="server" OnCallback="DeleteFieldCallback_Callback" />
<asp:HiddenField ID="hdnSelectedTable" runat="server" />
<asp:HiddenField ID="hdnSelectedField" runat="server" />
<asp:HiddenField ID="hdnDeleteConfirmMessage" runat="server" />
<asp:HiddenField ID="hdnDeleteFieldConfirmMessage" runat="server" />
<dx:ASPxRoundPanel ID="pnlLoading" runat="server">
<span id="spnLoading" runat="server"></span>
</dx:ASPxRoundPanel>
<dx:ASPxRoundPanel ID="pnlForm" runat="server">
<span id="lblError" runat="server"></span>
</dx:ASPxRoundPanel>
<dx:ASPxRoundPanel ID="pnlTableManagement" runat="server">
<a id="lnkCreateTable" runat="server" href="#"></a>
<a id="lnkEditTable" runat="server" href="#"></a>
<a id="lnkDeleteTable" runat="server" href="#"></a>
<a id="lnkManageParentTable" runat="server" href="#"></a>
<a id="lnkImportSchema" runat="server" href="#"></a>
<table><tr id="rowViewTemplateLibrary" runat="server"><td></td></tr></table>
<a id="lnkIndustryTemplates" runat="server" href="#"></a>
</dx:ASPxRoundPanel>
<dx:ASPxRoundPanel ID="pnlFieldManagement" runat="server">
<a id="lnkCreateField" runat="server" href="#"></a>
<a id="lnkEditField" runat="server" href="#"></a>
<a id="lnkDeleteField" runat="server" href="#"></a>
<a id="lnkCascadingDropdowns" runat="server" href="#"></a>
</dx:ASPxRoundPanel>
<dx:ASPxRoundPanel ID="pnlAdditionalCustomization" runat="server">
<a id="lnkDesignLayouts" runat="server" href="#"></a>
<a id="lnkDefaultColumns" runat="server" href="#"></a>
<a id="lnkReorderTables" runat="server" href="#"></a>
</dx:ASPxRoundPanel>
<dx:ASPxRoundPanel ID="pnlTableDetails" runat="server">
<span id="spnbLoadTable" runat="server"></span>
<dx:ASPxComboBox ID="cbTableName" runat="server" AutoPostBack="true" />
<dx:ASPxGridView ID="gridFields" runat="server" OnFocusedRowChanged="ASPxGridView_SelectedIndexChanged" />
</dx:ASPxRoundPanel>
</ContentTemplate></asp:UpdatePanel>
</form></body></html>

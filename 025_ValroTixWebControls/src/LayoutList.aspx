<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.LayoutList" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<asp:HiddenField ID="hdnTableName" runat="server" />
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
<dx:ASPxCallback ID="DeleteTableCallback" runat="server" OnCallback="DeleteTableCallback_Callback" />
<dx:ASPxCallback ID="SetAsDefaultCallback" runat="server" OnCallback="SetAsDefaultCallback_Callback" />
<asp:HiddenField ID="hdnSelectedField" runat="server" />
<asp:HiddenField ID="hdnDeleteMessage" runat="server" />
<dx:ASPxRoundPanel ID="pnlLoading" runat="server">
<span id="spnLoading" runat="server"></span>
</dx:ASPxRoundPanel>
<dx:ASPxRoundPanel ID="pnlForm" runat="server">
<span id="lblError" runat="server"></span>
</dx:ASPxRoundPanel>
<dx:ASPxRoundPanel ID="pnlLinks" runat="server">
<a id="spnDownload" runat="server" href="#"></a>
<dx:ASPxHyperLink ID="lnkSetAsDefault" runat="server" />
<a id="lnkDelete" runat="server" href="#"></a>
</dx:ASPxRoundPanel>
<dx:ASPxRoundPanel ID="pnlTableDetails" runat="server">
<dx:ASPxGridView ID="gridTables" runat="server" />
</dx:ASPxRoundPanel>
</ContentTemplate></asp:UpdatePanel>
</form></body></html>

<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.ReorderTables" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<asp:Label ID="lblIntro1" runat="server" />
<asp:Label ID="lblIntro2" runat="server" />
<dx:ASPxRoundPanel ID="gbViewType" runat="server">
<span id="lblSourceFieldValue" runat="server"></span>
<dx:ASPxListBox ID="lbViewType" runat="server" AutoPostBack="true" />
</dx:ASPxRoundPanel>
<dx:ASPxRoundPanel ID="gbCustomTableOrder" runat="server">
<span id="Span1" runat="server"></span>
<dx:ASPxListBox ID="lbCustomTables" runat="server" />
<asp:Button ID="btnMoveUp" runat="server" OnClick="btnMoveUp_Click" />
<asp:Button ID="btnMoveDown" runat="server" OnClick="btnMoveDown_Click" />
<asp:Button ID="btnApply" runat="server" OnClick="btnApply_Click" />
</dx:ASPxRoundPanel>
</form></body></html>

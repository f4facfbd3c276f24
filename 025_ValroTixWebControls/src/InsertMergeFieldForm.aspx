<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.InsertMergeFieldForm" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
<dx:ASPxCallback ID="ASPxCallback1" runat="server" OnCallback="ASPxCallback1_Callback" />
<dx:ASPxLabel ID="lblRecordType" runat="server" /> <dx:ASPxComboBox ID="cbRecordType" runat="server" />
<dx:ASPxLabel ID="lblFieldName" runat="server" /> <dx:ASPxListBox ID="lbFields" runat="server" />
<input type="button" id="btnInsert" runat="server" />
</ContentTemplate></asp:UpdatePanel>
</form></body></html>

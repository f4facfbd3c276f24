<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.AddQueryForm" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<span id="lblFieldName" runat="server"></span> <dx:ASPxComboBox ID="cbFieldName" runat="server" />
<span id="lblOperator" runat="server"></span> <dx:ASPxComboBox ID="cbOperator" runat="server" />
<span id="lblValue" runat="server"></span> <dx:ASPxComboBox ID="cbValue" runat="server" />
<dx:ASPxButton ID="btnOK" runat="server" OnClick="btnOK_OnClick" /> <dx:ASPxButton ID="btnClose" runat="server" />
<asp:Button ID="FieldNameChange" runat="server" OnClick="FieldNameChange_OnClick" style="display:none" />
<asp:Button ID="OperatorChange" runat="server" OnClick="OperatorChange_OnClick" style="display:none" />
</form></body></html>

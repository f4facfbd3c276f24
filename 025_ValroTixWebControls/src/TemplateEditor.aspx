<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.TemplateEditor" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<%@ Register Assembly="DevExpress.Web.ASPxRichEdit" Namespace="DevExpress.Web.ASPxRichEdit" TagPrefix="dxre" %>
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
<dxre:ASPxRichEdit ID="rich" runat="server" OnCallback="RichEdit_Callback" OnSaving="rich_OnSaving" />
</ContentTemplate></asp:UpdatePanel>
</form></body></html>

<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.SaveQueryForm" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<dx:ASPxLabel ID="ASPxLabel1" runat="server" />
<dx:ASPxFileManager ID="FileManager" runat="server" OnSelectedFileOpened="FileManager_SelectedFileOpened" />
<dx:ASPxLabel ID="lblFileName" runat="server" />
<asp:Label ID="lblSaveFileName" runat="server" /> <dx:ASPxTextBox ID="tbFileName" runat="server" />
<dx:ASPxButton ID="btnOK" runat="server" /> <dx:ASPxButton ID="btnCancel" runat="server" />
</form></body></html>

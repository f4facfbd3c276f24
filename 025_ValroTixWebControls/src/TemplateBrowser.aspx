<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.TemplateBrowser" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<dx:ASPxLabel ID="ASPxLabel1" runat="server" />
<dx:ASPxFileManager ID="FileManager" runat="server" OnSelectedFileOpened="FileManager_SelectedFileOpened" />
<dx:ASPxLabel ID="lblFileName" runat="server" />
<input type="button" id="btnOK" runat="server" /> <input type="button" id="btnCancel" runat="server" />
</form></body></html>

<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.RemoveDemoData" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<asp:HiddenField ID="hdnTableName" runat="server" />
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<dx:ASPxPageControl ID="pgUpload" runat="server">
  <dx:TabPage runat="server">
    <dx:ASPxRoundPanel ID="ASPxRoundPanel2" runat="server">
      <span id="lblConfirm" runat="server"></span>
      <dx:ASPxButton ID="btnRemove" runat="server" OnClick="btnRemove_Click" />
      <dx:ASPxButton ID="btnClose" runat="server" />
    </dx:ASPxRoundPanel>
  </dx:TabPage>
</dx:ASPxPageControl>
</form></body></html>

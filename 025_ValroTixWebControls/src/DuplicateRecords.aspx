<%@ Page Language="C#" Inherits="ValroTix.Web.Controls.DuplicateRecords" %>
<%@ Register Assembly="DevExpress" Namespace="DevExpress.Web" TagPrefix="dx" %>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<asp:HiddenField ID="hdnTableName" runat="server" />
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel" runat="server"><ContentTemplate>
<dx:ASPxCallback ID="callBackDuplicate" runat="server" ClientInstanceName="callBackDuplicate" OnCallback="callBackDuplicate_Callback" />
<dx:ASPxRoundPanel ID="gbHeader" runat="server">
  <span id="lblDoYouWishToDuplicate" runat="server"></span>
  <dx:ASPxButton ID="btnYes" runat="server" />
  <dx:ASPxButton ID="btnNo" runat="server" />
  <span id="lblPleaseWait" runat="server"></span> <span id="lblComplete" runat="server"></span>
  <dx:ASPxButton ID="btnClose" runat="server" />
</dx:ASPxRoundPanel>
</ContentTemplate></asp:UpdatePanel>
</form></body></html>

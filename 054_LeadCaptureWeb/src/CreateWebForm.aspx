<%@ Page Language="C#" AutoEventWireup="false" Inherits="LeadCaptureWeb.CreateWebForm" %>
<html>
<head runat="server"><title id="frmTitle" runat="server"></title></head>
<body>
<form id="form1" runat="server">
  <span id="infoLabel" runat="server"></span> <span id="groupNameLabel" runat="server"></span>
  <fieldset>
    <legend><asp:Literal ID="fsDetails" runat="server" /></legend>
    <asp:Literal ID="txtBasic" runat="server" /> <asp:Literal ID="txtExtended" runat="server" />
    <label id="lblTitle" runat="server"></label> <input type="text" id="txtTitle" runat="server" />
    <label id="lblText" runat="server"></label> <input type="text" id="txtText" runat="server" />
    <label id="lblButton" runat="server"></label> <input type="text" id="txtButtonName" runat="server" />
  </fieldset>
  <fieldset>
    <legend><asp:Literal ID="fsPreview" runat="server" /></legend>
    <span id="lblTitlePreview" runat="server"></span> <span id="lblTextPreview" runat="server"></span>
    <input type="text" id="txtFirstname" runat="server" />
    <input type="text" id="txtLastName" runat="server" />
    <input type="text" id="txtEmail" runat="server" />
    <input type="text" id="txtPhone" runat="server" />
    <input type="text" id="txtCompany" runat="server" />
  </fieldset>
  <input type="button" id="btnPreview" runat="server" />
  <input type="button" id="btnOK" runat="server" />
  <input type="button" id="btnCancel" runat="server" />
</form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="false" Inherits="PrinoLio.Web.AddEditTemplates" %>
<html>
<head id="Head1" runat="server"><title>Message templates</title></head>
<body>
<form id="Form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:DropDownList ID="cmbTemplateList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cmbTemplateList_SelectedIndexChanged" />
  <asp:DropDownList ID="cmbRecordType" runat="server" />
  <asp:DropDownList ID="cmbFields" runat="server" />
  <asp:HiddenField ID="txtFilename" runat="server" />
  <asp:TextBox ID="txtTemplate" runat="server" TextMode="MultiLine" />
  <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
  <asp:Button ID="btnSaveAs" runat="server" Text="Save as" OnClick="btnSaveAs_Click" />
  <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" />
</form>
</body>
</html>

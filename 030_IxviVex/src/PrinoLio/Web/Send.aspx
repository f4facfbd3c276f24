<%@ Page Language="C#" AutoEventWireup="false" Inherits="PrinoLio.Web.Send" %>
<html>
<head id="Head1" runat="server"><title>Send SMS</title></head>
<body>
<form id="Form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:Image ID="imgLogo" runat="server" AlternateText="PrinoLio" />
  <asp:Label ID="lblCredentials" runat="server" />
  <asp:RadioButton ID="rbCurrentContact" runat="server" GroupName="sendTo" Text="Current contact" />
  <asp:Label ID="lblContactName" runat="server" />
  <asp:DropDownList ID="ddPhoneNumbers" runat="server" />
  <asp:RadioButton ID="rbCurrentLookup" runat="server" GroupName="sendTo" Text="Current lookup" />
  <asp:Label ID="lblLookupCount" runat="server" />
  <asp:HiddenField ID="lookupCount" runat="server" />
  <asp:DropDownList ID="ddLookupNumbers" runat="server" />
  <asp:Label ID="lblOverLimit" runat="server" />
  <asp:CheckBox ID="chkOverride" runat="server" Text="Override" />
  <asp:DropDownList ID="ddlTemplate" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTemplate_SelectedIndexChanged1" />
  <asp:HiddenField ID="hTemplate" runat="server" />
  <asp:HiddenField ID="hTemplateCC" runat="server" />
  <asp:TextBox ID="txtMessage" runat="server" TextMode="MultiLine" />
  <asp:Label ID="charcount" runat="server" />
  <asp:Button ID="btnSend" runat="server" Text="Send SMS" OnClick="btnSend_Click" />
  <asp:LinkButton ID="lnkCreateAcc" runat="server" Text="Create an account" OnClick="lnkCreateAcc_Click" />
  <asp:HyperLink ID="lnkHelp" runat="server" NavigateUrl="Help.aspx" Text="Help" />
</form>
</body>
</html>

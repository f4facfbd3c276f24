<%@ Control Language="C#" Inherits="ValroTix.Web.Controls.Controls.BRADEVIOImageControl" %>
<div id="imgDiv" runat="server"><img id="imgUpload" runat="server" alt="" /></div>
<dx:ASPxUploadControl ID="UploadControl" runat="server" OnFileUploadComplete="UploadControl_FileUploadComplete" />
<dx:ASPxButton ID="btnClear" runat="server" OnClick="btnClear_Click" />

<%@ Control Language="C#" Inherits="ValroTix.Web.Controls.Controls.BRADEVIOGridView" %>
<asp:HiddenField ID="CurrentUrl" runat="server" />
<asp:HiddenField ID="CurrentTableName" runat="server" />
<asp:HiddenField ID="CurrentGridType" runat="server" />
<asp:HiddenField ID="ParentTableName" runat="server" />
<asp:HiddenField ID="ChildTableName" runat="server" />
<asp:HiddenField ID="ParentRecordID" runat="server" />
<asp:HiddenField ID="lblEmailSubjectPrompt" runat="server" />
<asp:HiddenField ID="HiddenField1" runat="server" />
<asp:Button ID="btnSaveColumns" runat="server" OnClick="btnSaveColumns_Click" style="display:none" />
<dx:ASPxCallback ID="BatchActionCallback" runat="server" OnCallback="BatchActionCallback_Callback" />
<div id="backDiv" runat="server"><img id="imgLogo" runat="server" alt="" /> <asp:Label ID="lblTableName" runat="server" /></div>
<dx:ASPxButton ID="btnRefreshGrid" runat="server" />
<dx:ASPxButton ID="btShowModal" runat="server" />
<dx:ASPxButton ID="btnDelete" runat="server" />
<dx:ASPxButton ID="btnAssign" runat="server" />
<dx:ASPxImage ID="ASPxImage1" runat="server" /> <dx:ASPxLabel ID="lblFilter" runat="server" /> <dx:ASPxCheckBox ID="toggleFilter" runat="server" />
<dx:ASPxImage ID="ASPxImage2" runat="server" /> <dx:ASPxLabel ID="lblGroup" runat="server" /> <dx:ASPxCheckBox ID="toggleGroup" runat="server" />
<dx:ASPxImage ID="ASPxImage3" runat="server" /> <dx:ASPxLabel ID="lblSummary" runat="server" /> <dx:ASPxCheckBox ID="toggleSummary" runat="server" />
<dx:ASPxLabel ID="lblChild" runat="server" /> <dx:ASPxCheckBox ID="toggleChild" runat="server" />
<asp:Button ID="btnDownload" runat="server" OnClick="Download_File" style="display:none" />
<dx:ASPxButton ID="btnExport" runat="server" />
<dx:ASPxButton ID="btnPrint" runat="server" OnClick="btnPrint_Click" />
<asp:Label ID="lblQuery" runat="server" /> <dx:ASPxComboBox ID="cbQuery" runat="server" />
<dx:ASPxButton ID="btnCustomizeColumns" runat="server" />
<dx:ASPxGridView ID="ASPxGridView1" runat="server" OnCustomCallback="grid_CustomCallback" OnCustomColumnDisplayText="grid_CustomColumnDisplayText" OnClientLayout="Grid_ClientLayout" />
<dx:ASPxGridViewExporter ID="exporter" runat="server" GridViewID="ASPxGridView1" />
<dx:ASPxPopupMenu ID="pmRowMenu" runat="server" />
<dx:ASPxPopupControl ID="pmExport" runat="server" OnInit="PopupControl_Init">
  <dx:ASPxButton ID="btnExportExcel" runat="server" Text="XLSX" OnClick="btnExportXLSX_Click" />
  <dx:ASPxButton ID="btnExportCSV" runat="server" Text="CSV" OnClick="btnExportCSV_Click" />
</dx:ASPxPopupControl>
<asp:Panel ID="Panel1" runat="server" />

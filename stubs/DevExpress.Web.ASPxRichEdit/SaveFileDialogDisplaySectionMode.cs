// Stand-in for the web rich edit's SaveFileDialogDisplaySectionMode: which parts the save dialog shows.
namespace DevExpress.Web.ASPxRichEdit {
	public enum SaveFileDialogDisplaySectionMode { ShowAllSections, ShowServerSection }
}

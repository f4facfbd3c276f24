// Stand-in for the web rich edit's string ids that the ribbon items ask for.
namespace DevExpress.Web.ASPxRichEdit.Localization {
	public enum ASPxRichEditStringId {
		LayoutOptions_Inline,
		MenuCmd_FooterOffset,
		MenuCmd_FooterOffsetDescription,
		MenuCmd_HeaderOffset,
		MenuCmd_HeaderOffsetDescription
	}
}

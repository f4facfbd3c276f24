// Stand-in for the kinds of runs the web rich edit exports.
namespace DevExpress.Web.ASPxRichEdit.Export {
	public enum WebRunType {
		TextRun,
		InlinePictureRun,
		InlineTextBoxRun,
		LayoutDependentRun,
		SectionRun
	}
}

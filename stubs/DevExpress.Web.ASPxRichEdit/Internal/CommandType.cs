// Stand-in for the web rich edit's model command types that its update commands report.
namespace DevExpress.Web.ASPxRichEdit.Internal {
	public enum CommandType {
		AddAbstractNumberingList,
		AddNumberingList,
		ApplyCharacterStyle,
		ApplyNumberingList
	}
}

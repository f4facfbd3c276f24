// Stand-in for the web rich edit's JSON property keys: the numbered keys of the document model the client and server exchange (small enums, together).
namespace DevExpress.Web.ASPxRichEdit.Export {
	public enum JSONDocumentModelProperty { DocumentProperties, Styles, Sections, AbstractNumberingLists, NumberingLists, Headers, Footers, NumberingListTemplates, Images }
	public enum JSONDocumentPropertiesProperty { DefaultTabWidth, DifferentOddAndEvenPages, DisplayBackgroundShape, PageBackColor, DefaultCharacterProperties, DefaultParagraphProperties, DefaultTableProperties, DefaultTableRowProperties, DefaultTableCellProperties, ProtectionProperties }
	public enum JSONDocumentProtectionPropertiesProperty { EnforceProtection, ProtectionType, HashAlgorithmType, HashIterationCount, PasswordHash, PasswordPrefix, Word2003PasswordHash, OpenOfficePasswordHash }
	public enum JSONEnumLoadPieceTable { Bookmarks, Fields, Tables, Chunks, Paragraphs, RangePermissions }
	public enum JSONRangePermissionProperty { Start, Length, UserName, Group }
	public enum JSONCachedImageProperty { Id, Base64EncodedImage }
	public enum JSONInlinePictureRunProperty { Shape, PictureId, Size }
	public enum JSONUpdateFieldCommandResult { DocumentLength, DocumentModel, ImageCorrespondence, Caches }
	public enum JSONInitSessionProperty { Document, Caches }
	public enum JSONCachesDataProperty { SubDocuments, FontInfos, CharacterFormatting, ParagraphFormatting, TableRowProperties, TableCellProperties }
	public enum JSONHeaderFooterInfoProperty { Type, SubDocumentId }
	public enum JSONPieceTableInfo { Type, Info }
	public enum JSONSection { StartPos, Properties, Headers, Footers }
	public enum JSONAbstractNumberingListProperty { Id, Deleted, Levels }
	public enum JSONNumberingListProperty { Id, AlIndex, Levels }
	public enum JSONNumberingOverrideListLevelProperty { Level, OverrideStart, NewStart, ListLevel }
	public enum JSONAddAbstractNumberingListCommandPropery { InnerId, Deleted, Levels, ParagraphProperties, ListLevelProperties, CharacterProperties, AbstractNumberingListIndex, OverrideStart, NewStart }
	public enum SubDocumentInfoType { Main, Header, Footer, TextBox }
}

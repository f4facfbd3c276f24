// Stand-in for the rich-edit model's DocumentModel: a whole document: main text, sections, headers and footers, styles, lists, images, defaults and protection.
using System.Collections.Generic;
using System.IO;
using DevExpress.Office;
using DevExpress.Office.Model;
using DevExpress.Office.Utils;
namespace DevExpress.XtraRichEdit.Model {
	public class DocumentModel : IDocumentModel, IColorProvider {
		int updateCount;
		public DocumentModel() : this(new DocumentFormatsDependencies()) { }
		public DocumentModel(DocumentFormatsDependencies documentFormatsDependencies) {
			DocumentFormatsDependencies = documentFormatsDependencies;
			MainPieceTable = new PieceTable(this);
			MainPieceTable.AddParagraph();
			Sections = new SectionCollection { new Section(this) };
			Headers = new HeaderFooterCollectionBase<SectionHeader, HeaderIndex>();
			Footers = new HeaderFooterCollectionBase<SectionFooter, FooterIndex>();
			CharacterStyles = new StyleCollectionBase<CharacterStyle>();
			ParagraphStyles = new StyleCollectionBase<ParagraphStyle>();
			TableStyles = new StyleCollectionBase<TableStyle>();
			StyleLinkManager = new StyleLinkManager();
			NumberingLists = new NumberingListCollection();
			AbstractNumberingLists = new AbstractNumberingListCollection();
			ImageCache = new ImageCacheBase();
			DefaultCharacterProperties = new CharacterProperties();
			DefaultParagraphProperties = new ParagraphProperties();
			DefaultTableProperties = new TableProperties();
			DefaultTableRowProperties = new TableRowProperties();
			DefaultTableCellProperties = new TableCellProperties();
			DocumentSettings = new DocumentSettings();
			ProtectionProperties = new DocumentProtectionProperties();
			DocumentSaveOptions = new DocumentSaveOptions();
			DefaultCharacterProperties.Info.FontName = "Calibri";
			DefaultCharacterProperties.Info.DoubleFontSize = 22;
			ParagraphStyles.Add(new ParagraphStyle(this, "Normal"));
			CharacterStyles.Add(new CharacterStyle(this, "Default Paragraph Font"));
		}
		public DocumentFormatsDependencies DocumentFormatsDependencies { get; private set; }
		public PieceTable MainPieceTable { get; private set; }
		public PieceTable ActivePieceTable { get { return MainPieceTable; } }
		public SectionCollection Sections { get; private set; }
		public HeaderFooterCollectionBase<SectionHeader, HeaderIndex> Headers { get; private set; }
		public HeaderFooterCollectionBase<SectionFooter, FooterIndex> Footers { get; private set; }
		public StyleCollectionBase<CharacterStyle> CharacterStyles { get; private set; }
		public StyleCollectionBase<ParagraphStyle> ParagraphStyles { get; private set; }
		public StyleCollectionBase<TableStyle> TableStyles { get; private set; }
		public StyleLinkManager StyleLinkManager { get; private set; }
		public NumberingListCollection NumberingLists { get; private set; }
		public AbstractNumberingListCollection AbstractNumberingLists { get; private set; }
		public ImageCacheBase ImageCache { get; private set; }
		public CharacterProperties DefaultCharacterProperties { get; private set; }
		public ParagraphProperties DefaultParagraphProperties { get; private set; }
		public TableProperties DefaultTableProperties { get; private set; }
		public TableRowProperties DefaultTableRowProperties { get; private set; }
		public TableCellProperties DefaultTableCellProperties { get; private set; }
		public DocumentSettings DocumentSettings { get; private set; }
		public DocumentProtectionProperties ProtectionProperties { get; private set; }
		public DocumentSaveOptions DocumentSaveOptions { get; private set; }
		public bool IsUpdateLocked { get { return updateCount > 0; } }
		public void BeginUpdate() { updateCount++; }
		public void EndUpdate() { if (updateCount > 0) updateCount--; }
		public SectionIndex FindSectionIndex(DocumentLogPosition position) {
			int index = 0;
			for (int i = 0; i < Sections.Count; i++)
				if (Sections[i].Start <= position) index = i;
			return new SectionIndex(index);
		}
		public OfficeReferenceImage CreateImage(Stream stream) {
			MemoryStream copy = new MemoryStream();
			stream.CopyTo(copy);
			OfficeNativeImage nativeImage = new OfficeNativeImage(copy.ToArray());
			ImageCache.RegisterImage(nativeImage);
			return new OfficeReferenceImage(this, nativeImage);
		}
		public void ToggleAllFieldCodes(bool showCodes) {
			foreach (PieceTable pieceTable in GetPieceTables(true)) {
				foreach (Field field in pieceTable.Fields) field.ShowCode = showCodes;
				pieceTable.UpdatePositions();
			}
		}
		public List<PieceTable> GetPieceTables(bool includeUnreferenced) {
			List<PieceTable> result = new List<PieceTable> { MainPieceTable };
			foreach (SectionHeader header in Headers) result.Add(header.PieceTable);
			foreach (SectionFooter footer in Footers) result.Add(footer.PieceTable);
			return result;
		}
	}
}

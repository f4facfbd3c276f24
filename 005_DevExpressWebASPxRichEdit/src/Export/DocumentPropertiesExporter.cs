/*
 * Converts a document model's document-wide defaults to and from a JSON-ready hashtable:
 * page-level settings, default character, paragraph, table, row and cell formatting, and
 * protection settings. ToHashtable hands each nested group to its own exporter. FromHashtable
 * reads the same keys back and passes each group to the matching importer. Character formatting is
 * the only group that uses the font info cache, in both directions.
 */
namespace DevExpress.Web.ASPxRichEdit.Export {
	public static class DocumentPropertiesExporter {
		/// <summary>
		/// Keys are JSONDocumentPropertiesProperty members. FromHashtable reads them back through
		/// JSONImportHelper, where each enum key becomes its integer value as a decimal string.
		/// </summary>
		public static System.Collections.Hashtable ToHashtable(DevExpress.XtraRichEdit.Model.DocumentModel documentModel, WebFontInfoCache fontInfoCache) {
			System.Collections.Hashtable ht = new System.Collections.Hashtable();
			ExportHelper.HtAdd(ht, JSONDocumentPropertiesProperty.DefaultTabWidth, documentModel.DocumentSettings.DefaultTabWidth);
			ExportHelper.HtBool(ht, JSONDocumentPropertiesProperty.DifferentOddAndEvenPages, documentModel.DocumentSettings.DifferentOddAndEvenPages);
			ExportHelper.HtBool(ht, JSONDocumentPropertiesProperty.DisplayBackgroundShape, documentModel.DocumentSettings.DisplayBackgroundShape);
			// The color travels as one signed 32-bit ARGB integer. Opaque white, 0xFFFFFFFF, is
			// returned by ToArgb as -1, and FromArgb turns -1 back into the same color on import.
			ExportHelper.HtAdd(ht, JSONDocumentPropertiesProperty.PageBackColor, documentModel.DocumentSettings.PageBackColor.ToArgb());
			ExportHelper.HtAdd(ht, JSONDocumentPropertiesProperty.DefaultCharacterProperties, CharacterFormattingInfoExporter.ToHashtable(documentModel.DefaultCharacterProperties.Info, fontInfoCache));
			ExportHelper.HtAdd(ht, JSONDocumentPropertiesProperty.DefaultParagraphProperties, ParagraphFormattingInfoExporter.ToHashtable(documentModel.DefaultParagraphProperties.Info));
			ExportHelper.HtAdd(ht, JSONDocumentPropertiesProperty.DefaultTableProperties, TablePropertiesExporter.ToHashtable(documentModel.DefaultTableProperties));
			ExportHelper.HtAdd(ht, JSONDocumentPropertiesProperty.DefaultTableRowProperties, (new TableRowPropertiesExporter(documentModel.DefaultTableRowProperties)).ToHashtable());
			ExportHelper.HtAdd(ht, JSONDocumentPropertiesProperty.DefaultTableCellProperties, (new TableCellPropertiesExporter(documentModel.DefaultTableCellProperties)).ToHashtable());
			ExportHelper.HtAdd(ht, JSONDocumentPropertiesProperty.ProtectionProperties, ProtectionPropertiesExporter.ToHashtable(documentModel.ProtectionProperties));
			return ht;
		}
		/// <summary>
		/// Every key is read unconditionally. A missing scalar key makes the unboxing to int or
		/// bool throw, and a missing nested group passes null to that group's importer. Scalar
		/// values must arrive as boxed int, since HtValue&lt;int&gt; and HtBool unbox rather than
		/// convert. Protection settings are restored before any formatting.
		/// </summary>
		public static void FromHashtable(DevExpress.XtraRichEdit.Model.DocumentModel documentModel, System.Collections.Hashtable jsonDocProps, WebCaches webCaches) {
			documentModel.DocumentSettings.DefaultTabWidth = JSONImportHelper.HtValue<int>(jsonDocProps, JSONDocumentPropertiesProperty.DefaultTabWidth);
			documentModel.DocumentSettings.DifferentOddAndEvenPages = JSONImportHelper.HtBool(jsonDocProps, JSONDocumentPropertiesProperty.DifferentOddAndEvenPages);
			documentModel.DocumentSettings.DisplayBackgroundShape = JSONImportHelper.HtBool(jsonDocProps, JSONDocumentPropertiesProperty.DisplayBackgroundShape);
			documentModel.DocumentSettings.PageBackColor = System.Drawing.Color.FromArgb(JSONImportHelper.HtValue<int>(jsonDocProps, JSONDocumentPropertiesProperty.PageBackColor));
			System.Collections.Hashtable jsonProtection = JSONImportHelper.HtValue<System.Collections.Hashtable>(jsonDocProps, JSONDocumentPropertiesProperty.ProtectionProperties);
			ProtectionPropertiesExporter.FromHashtable(jsonProtection, documentModel.ProtectionProperties);
			System.Collections.Hashtable jsonCharFormat = JSONImportHelper.HtValue<System.Collections.Hashtable>(jsonDocProps, JSONDocumentPropertiesProperty.DefaultCharacterProperties);
			// Default character and paragraph formatting follow the same three steps: take an info
			// object for modification, fill it from the JSON group, then install it on the model
			// with ReplaceInfo together with the computed change actions.
			DevExpress.XtraRichEdit.Model.CharacterFormattingBase charFormat = documentModel.DefaultCharacterProperties.GetInfoForModification();
			CharacterFormattingExporter.RestoreInfo(jsonCharFormat, charFormat, webCaches.fontInfoCache, documentModel);
			documentModel.DefaultCharacterProperties.ReplaceInfo(charFormat, DevExpress.XtraRichEdit.Model.ParagraphFormattingChangeActionsCalculator.CalculateChangeActions(DevExpress.XtraRichEdit.Model.ParagraphFormattingChangeType.ParagraphFormatting));
			System.Collections.Hashtable jsonParaFormat = JSONImportHelper.HtValue<System.Collections.Hashtable>(jsonDocProps, JSONDocumentPropertiesProperty.DefaultParagraphProperties);
			DevExpress.XtraRichEdit.Model.ParagraphFormattingBase paraFormat = documentModel.DefaultParagraphProperties.GetInfoForModification();
			ParagraphFormattingExporter.RestoreInfo(jsonParaFormat, paraFormat);
			documentModel.DefaultParagraphProperties.ReplaceInfo(paraFormat, DevExpress.XtraRichEdit.Model.ParagraphFormattingChangeActionsCalculator.CalculateChangeActions(DevExpress.XtraRichEdit.Model.ParagraphFormattingChangeType.ParagraphFormatting));
			System.Collections.Hashtable jsonTableFormat = JSONImportHelper.HtValue<System.Collections.Hashtable>(jsonDocProps, JSONDocumentPropertiesProperty.DefaultTableProperties);
			TablePropertiesExporter.FromHashtable(jsonTableFormat, documentModel.DefaultTableProperties);
			System.Collections.Hashtable jsonRowFormat = JSONImportHelper.HtValue<System.Collections.Hashtable>(jsonDocProps, JSONDocumentPropertiesProperty.DefaultTableRowProperties);
			TableRowPropertiesExporter.FromHashtable(jsonRowFormat, documentModel.DefaultTableRowProperties);
			System.Collections.Hashtable jsonCellFormat = JSONImportHelper.HtValue<System.Collections.Hashtable>(jsonDocProps, JSONDocumentPropertiesProperty.DefaultTableCellProperties);
			TableCellPropertiesExporter.FromHashtable(jsonCellFormat, documentModel.DefaultTableCellProperties);
		}
	}
}

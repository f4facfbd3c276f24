/*
 * Creates a numbering list bound to an abstract numbering list, whose index comes from the
 * parameters, and appends it to the document model's numbering lists. Each entry of the levels
 * array fills the level at the same position, in one of two ways. An entry whose InnerId value is
 * present and not null becomes an override level with its own character, list-level and paragraph
 * properties. Any other entry becomes a reference level that only records whether the start number
 * is overridden and the new start value. CanModifyModel and IsEnabled always return true.
 */
using System;
using System.Collections;
using DevExpress.Office.History;
using DevExpress.Office.Utils;
using DevExpress.Utils;
using DevExpress.Web.ASPxRichEdit.Export;
using DevExpress.Web.ASPxRichEdit.Fields;
using DevExpress.Web.ASPxRichEdit.WebMetaFile;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Export;
using DevExpress.XtraRichEdit.Export.Rtf;
using DevExpress.XtraRichEdit.Layout;
using DevExpress.XtraRichEdit.Model;
using DevExpress.XtraRichEdit.Model.History;
using DevExpress.XtraRichEdit.Import.OpenXml;
namespace DevExpress.Web.ASPxRichEdit.Internal {
	public class AddNumberingListCommand : WebRichEditUpdateModelCommandBase {
		public AddNumberingListCommand(CommandManager commandManager, System.Collections.Hashtable parameters)  : base(commandManager, parameters){
		}
		public override CommandType Type { get { return CommandType.AddNumberingList; } }
		protected override bool CanModifyModel() {
			return true;
		}
		protected override bool IsEnabled() {
			return true;
		}
		protected override void PerformModifyModel() {
			// The integer from the parameters is wrapped unchanged as the abstract list index that
			// this list is based on.
			NumberingList list = new NumberingList(DocumentModel, new AbstractNumberingListIndex(JSONImportHelper.HtValue<int>(ServerParameters, JSONAddAbstractNumberingListCommandPropery.AbstractNumberingListIndex)));
			// The list's own id is read under the same InnerId key that is used for the abstract
			// list's id.
			list.SetId(JSONImportHelper.HtValue<int>(ServerParameters, JSONAddAbstractNumberingListCommandPropery.InnerId));
			ArrayList arrayLevelsParameters = JSONImportHelper.HtValue<ArrayList>(ServerParameters, JSONAddAbstractNumberingListCommandPropery.Levels);
			// As in the abstract list command, position i in the array becomes level i.
			for (int i = 0; i<arrayLevelsParameters.Count; i++) {
				Hashtable levelParameters = (Hashtable)arrayLevelsParameters[i];
				// The InnerId key decides the branch: a non-null value there means the entry
				// carries full formatting; otherwise it only describes numbering restart.
				string key = JSONImportHelper.StringKey(JSONAddAbstractNumberingListCommandPropery.InnerId);
				if (levelParameters[key] != null) {
					OverrideListLevel level = new OverrideListLevel(DocumentModel);
					Hashtable paragraphHashtable = JSONImportHelper.HtValue<Hashtable>(levelParameters, JSONAddAbstractNumberingListCommandPropery.ParagraphProperties);
					Hashtable levelHashtable = JSONImportHelper.HtValue<Hashtable>(levelParameters, JSONAddAbstractNumberingListCommandPropery.ListLevelProperties);
					Hashtable characterPropertiesHT = JSONImportHelper.HtValue<Hashtable>(levelParameters, JSONAddAbstractNumberingListCommandPropery.CharacterProperties);
					// The three apply calls fill the override level the same way as a level of an
					// abstract list.
					CharacterFormattingExporter.ApplyHashtableToCharacterProperties(level.CharacterProperties, characterPropertiesHT, WorkSession.FontInfoCache, DocumentModel);
					ListLevelPropertiesExporter.FromHashtable(levelHashtable, level.ListLevelProperties);
					ParagraphFormattingExporter.ApplyHashtableToParagraphProperties(level.ParagraphProperties, paragraphHashtable);
					list.SetLevel(i, level);
				} else {
					// A reference level is tied to this list and to its own index i rather than
					// carrying formatting.
					NumberingListReferenceLevel level = new NumberingListReferenceLevel(list, i);
					level.SetOverrideStart(JSONImportHelper.HtBool(levelParameters, JSONAddAbstractNumberingListCommandPropery.OverrideStart));
					// NewStart is read even when OverrideStart is false, so every reference entry
					// has to supply a NewStart value.
					level.NewStart = JSONImportHelper.HtValue<int>(levelParameters, JSONAddAbstractNumberingListCommandPropery.NewStart);
					list.SetLevel(i, level);
				}
			}
			DocumentModel.NumberingLists.Add(list);
		}
	}
}

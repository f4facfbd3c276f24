/*
 * Builds a new abstract numbering list in the document model from the command's server parameters
 * and appends it to the model's abstract numbering lists. PerformModifyModel first sets the list's
 * id and deleted flag. It then turns each entry of the levels array into a list level, filling
 * that level's character, list-level and paragraph properties from three nested hashtables. The
 * command is valid when the client's document capabilities allow at least one of bulleted,
 * multi-level or simple numbering. IsEnabled and CanModifyModel always return true.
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
	public class AddAbstractNumberingListCommand : WebRichEditUpdateModelCommandBase {
		public AddAbstractNumberingListCommand(CommandManager commandManager, System.Collections.Hashtable parameters)  : base(commandManager, parameters){
		}
		public override CommandType Type { get { return CommandType.AddAbstractNumberingList; } }
		/// <summary>
		/// Always enabled, so whether the command may run rests on IsValidOperation alone.
		/// </summary>
		protected override bool IsEnabled() {
			return true;
		}
		protected override void PerformModifyModel() {
			AbstractNumberingList abstractNumberingList = new AbstractNumberingList(DocumentModel);
			abstractNumberingList.SetId(JSONImportHelper.HtValue<int>(ServerParameters, JSONAddAbstractNumberingListCommandPropery.InnerId));
			abstractNumberingList.Deleted = JSONImportHelper.HtBool(ServerParameters, JSONAddAbstractNumberingListCommandPropery.Deleted);
			ArrayList arrayLevelsParameters = JSONImportHelper.HtValue<ArrayList>(ServerParameters, JSONAddAbstractNumberingListCommandPropery.Levels);
			// The level index is the entry's position in the array, so the first entry becomes
			// level 0 and the third becomes level 2.
			for (int i = 0; i < arrayLevelsParameters.Count; i++) {
				// Each entry must be a Hashtable; any other object makes this cast throw before
				// the list is added to the model.
				Hashtable levelsParameters = (Hashtable)arrayLevelsParameters[i];
				ListLevel level = new ListLevel(DocumentModel);
				Hashtable paragraphHashtable = JSONImportHelper.HtValue<Hashtable>(levelsParameters, JSONAddAbstractNumberingListCommandPropery.ParagraphProperties);
				Hashtable levelHashtable = JSONImportHelper.HtValue<Hashtable>(levelsParameters, JSONAddAbstractNumberingListCommandPropery.ListLevelProperties);
				Hashtable characterPropertiesHT = JSONImportHelper.HtValue<Hashtable>(levelsParameters, JSONAddAbstractNumberingListCommandPropery.CharacterProperties);
				// The work session's font info cache is passed in so that font data in the
				// character hashtable can be applied to the level's character properties.
				CharacterFormattingExporter.ApplyHashtableToCharacterProperties(level.CharacterProperties, characterPropertiesHT, WorkSession.FontInfoCache, DocumentModel);
				ListLevelPropertiesExporter.FromHashtable(levelHashtable, level.ListLevelProperties);
				ParagraphFormattingExporter.ApplyHashtableToParagraphProperties(level.ParagraphProperties, paragraphHashtable);
				abstractNumberingList.SetLevel(i, level);
			}
			// The list reaches the document model only after every level has been filled.
			DocumentModel.AbstractNumberingLists.Add(abstractNumberingList);
		}
		protected override bool IsValidOperation() {
			// One allowed numbering kind is enough; the command is invalid only when all three
			// flags are false.
			return Manager.Client.DocumentCapabilitiesOptions.Numbering.BulletedAllowed ||
				Manager.Client.DocumentCapabilitiesOptions.Numbering.MultiLevelAllowed ||
				Manager.Client.DocumentCapabilitiesOptions.Numbering.SimpleAllowed;
		}
		protected override bool CanModifyModel() {
			return true;
		}
	}
}

/*
 * Puts every paragraph touched by the state's interval into a numbering list at a given level, or
 * strips numbering from those paragraphs. The state value is a two-item array holding the list
 * index and then the level number. For a real list, an out-of-range list index or level number
 * makes the command return without any change. The loop starts at the paragraph that contains
 * Position. It replaces that paragraph's numbering and moves on until it reaches a paragraph that
 * ends at or after Position + Length.
 */
using System;
using System.Collections;
using DevExpress.Office.History;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Model;
using DevExpress.XtraRichEdit.Model.History;
namespace DevExpress.Web.ASPxRichEdit.Internal {
	public class ApplyNumberingListCommand : WebRichEditStateBasedCommand<IntervalCommandState> {
		public ApplyNumberingListCommand(CommandManager commandManager, Hashtable parameters) : base(commandManager, parameters) {
		}
		public override CommandType Type { get { return CommandType.ApplyNumberingList; } }
		protected override bool IsEnabled() {
			return true;
		}
		protected override void PerformModifyModelCore(IntervalCommandState stateObject) {
			// Item 0 is the numbering list index and item 1 is the level; Convert.ToInt32 accepts
			// the boxed numeric types that JSON parsing may produce.
			ArrayList arrayParams = (ArrayList)stateObject.Value;
			int listIndexValue = Convert.ToInt32(arrayParams[0]);
			NumberingListIndex numberingListIndex = new NumberingListIndex(listIndexValue);
			int levelNumber = Convert.ToInt32(arrayParams[1]);
			// The two sentinel indices mean that numbering should only be removed, so the range
			// checks are skipped for them.
			if (numberingListIndex != NumberingListIndex.ListIndexNotSetted && numberingListIndex != NumberingListIndex.NoNumberingList) {
				if (listIndexValue < 0 || listIndexValue >= DocumentModel.NumberingLists.Count)
					return;
				// The level must exist in the chosen list; for example, with a nine-level list,
				// levels 0 to 8 pass and 9 returns.
				if (levelNumber < 0 || levelNumber >= DocumentModel.NumberingLists[numberingListIndex].Levels.Count)
					return;
			}
			ParagraphIndex startParagraphIndex = PieceTable.FindParagraphIndex(stateObject.Position);
			DocumentLogPosition end = stateObject.Position + stateObject.Length;
			// The loop has no condition, so the start paragraph is always processed, even when
			// Length is 0.
			for (ParagraphIndex paragraphIndex = startParagraphIndex; ; paragraphIndex++) {
				Paragraph paragraph = PieceTable.Paragraphs[paragraphIndex];
				if (paragraph.IsInList())
					PieceTable.RemoveNumberingFromParagraph(paragraph);
				if (numberingListIndex != NumberingListIndex.ListIndexNotSetted && numberingListIndex != NumberingListIndex.NoNumberingList)
					PieceTable.AddNumberingListToParagraph(paragraph, numberingListIndex, levelNumber);
				// Example: Position 10, Length 0, gives end = 10. If the first paragraph starts at
				// 5 with length 20, it ends at 25, which is at least 10, so only that paragraph
				// changes.
				if (paragraph.LogPosition + paragraph.Length >= end)
					break;
			}
		}
		protected override bool IsValidOperation() {
			return Manager.Client.DocumentCapabilitiesOptions.Numbering.BulletedAllowed ||
				Manager.Client.DocumentCapabilitiesOptions.Numbering.MultiLevelAllowed ||
				Manager.Client.DocumentCapabilitiesOptions.Numbering.SimpleAllowed;
		}
		protected override bool CanModifyModel(IntervalCommandState stateObject) {
			// Editability is checked over the same interval that the loop walks.
			return PieceTable.CanEditRange(stateObject.Position, stateObject.Length);
		}
	}
}

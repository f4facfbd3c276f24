/*
 * Applies a named character style to the interval held in the command state. The name is first
 * looked up among the document's own character styles. If it is missing there, a preset style with
 * the same name is copied into the document. If that preset has a linked paragraph style, that
 * style is also copied, and the two copies are linked. The command is valid only when character
 * styles are allowed, and it runs only when the whole interval is editable.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.ObjectModel;
using DevExpress.Office.History;
using DevExpress.Office.Utils;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Model;
using DevExpress.XtraRichEdit.Services;
using DevExpress.XtraRichEdit.Model.History;
using DevExpress.Utils;
using DevExpress.Web.ASPxRichEdit.Export;
namespace DevExpress.Web.ASPxRichEdit.Internal {
	public class ApplyCharacterStyleCommand : WebRichEditStateBasedCommand<IntervalCommandState> {
		public ApplyCharacterStyleCommand(CommandManager commandManager, Hashtable parameters) : base(commandManager, parameters) {
		}
		public override CommandType Type { get { return CommandType.ApplyCharacterStyle; } }
		protected override bool IsEnabled() {
			return true;
		}
		protected override void PerformModifyModelCore(IntervalCommandState stateObject) {
			// An interval with zero length changes nothing, so placing only a caret applies no
			// style.
			if (stateObject.Length > 0) {
				string styleName = (string)stateObject.Value;
				int characterStyle = DocumentModel.CharacterStyles.GetStyleIndexByName(styleName);
				// A negative index means the document has no style with this name.
				if (characterStyle < 0) {
					ReadOnlyCollection<CharacterStyle> presetCharacters = RichEditPresetStylesHelper.PresetCharacterStyles;
					CharacterStyle presetCharacterStyle = presetCharacters.FirstOrDefault(s => s.StyleName == styleName);
					if (presetCharacterStyle != null) {
						// Copy returns the index of the new style in the document's character
						// styles; that index replaces the negative lookup result.
						characterStyle = presetCharacterStyle.Copy(DocumentModel);
						if (presetCharacterStyle.HasLinkedStyle) {
							// The linked style's Copy returns an index into the document's
							// paragraph styles, which the next line uses to link the two copies.
							int paragraphLinkedStyle = presetCharacterStyle.LinkedStyle.Copy(DocumentModel);
							DocumentModel.StyleLinkManager.CreateLink(DocumentModel.ParagraphStyles[paragraphLinkedStyle], DocumentModel.CharacterStyles[characterStyle]);
						}
					}
				}
				// characterStyle holds either the index found in the document or the index of the
				// copied preset.
				PieceTable.ApplyCharacterStyle(stateObject.Position, stateObject.Length, characterStyle, false);
			}
		}
		protected override bool IsValidOperation() {
			return Manager.Client.DocumentCapabilitiesOptions.CharacterStyleAllowed;
		}
		protected override bool CanModifyModel(IntervalCommandState stateObject) {
			// The check covers exactly the range the style is applied to.
			return PieceTable.CanEditRange(stateObject.Position, stateObject.Length);
		}
	}
}

// Stand-in for the rich-edit model's ParagraphFormattingChangeActionsCalculator: what views must redo after a paragraph formatting change.
namespace DevExpress.XtraRichEdit.Model {
	public static class ParagraphFormattingChangeActionsCalculator {
		public static DocumentModelChangeActions CalculateChangeActions(ParagraphFormattingChangeType changeType) {
			return changeType == ParagraphFormattingChangeType.Alignment ? DocumentModelChangeActions.Redraw : DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout;
		}
	}
}

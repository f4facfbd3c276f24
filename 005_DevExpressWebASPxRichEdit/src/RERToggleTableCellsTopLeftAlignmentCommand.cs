/*
 * Declares a toggle button that sends TableCellAlignTopLeft, with a localized caption and tooltip,
 * key TL and the AlignTopLeft image. It also turns off its text and names a sub-group.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERToggleTableCellsTopLeftAlignmentCommand : RERToggleButtonCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.TableCellAlignTopLeft; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_ToggleTableCellsTopLeftAlignmentCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_ToggleTableCellsTopLeftAlignmentCommandDescription); } }
		protected override string DefaultAccessKey { get { return "TL"; } }
		protected override string ImageName { get { return "AlignTopLeft"; } }
		/// <summary>
		/// This is the only ShowText override among these commands, and DefaultText is still
		/// supplied alongside it.
		/// </summary>
		protected override bool ShowText { get { return false; } }
		/// <summary>
		/// Returns a fixed literal rather than a localized string, so the name is the same in every
		/// UI language.
		/// </summary>
		protected override string GetSubGroupName() { return "TableCellsTop"; }
		public RERToggleTableCellsTopLeftAlignmentCommand() { }
		public RERToggleTableCellsTopLeftAlignmentCommand(RibbonItemSize size) : base(size) { }
	}
}

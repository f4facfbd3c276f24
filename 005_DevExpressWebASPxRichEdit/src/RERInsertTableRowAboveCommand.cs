/*
 * Declares the button for the InsertTableRowAbove client command, with access key A and the
 * InsertTableRowsAbove image. Its caption and tooltip come from the Ribbon_InsertTableRowAbove
 * string ids.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	/// <summary>
	/// Each string getter calls XtraRichEditLocalizer on every read rather than caching the text
	/// once.
	/// </summary>
	public class RERInsertTableRowAboveCommand : RERButtonCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.InsertTableRowAbove; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_InsertTableRowAboveCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_InsertTableRowAboveCommandDescription); } }
		protected override string DefaultAccessKey { get { return "A"; } }
		protected override string ImageName { get { return "InsertTableRowsAbove"; } }
		public RERInsertTableRowAboveCommand() { }
		public RERInsertTableRowAboveCommand(RibbonItemSize size) : base(size) { }
	}
}

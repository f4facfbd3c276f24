/*
 * Declares the button that sends InsertTableRowBelow, the counterpart of the row-above button,
 * with access key BE and the InsertTableRowsBelow image.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERInsertTableRowBelowCommand : RERButtonCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.InsertTableRowBelow; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_InsertTableRowBelowCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_InsertTableRowBelowCommandDescription); } }
		/// <summary>
		/// A two-letter key, whereas the row-above button uses the single letter A.
		/// </summary>
		protected override string DefaultAccessKey { get { return "BE"; } }
		protected override string ImageName { get { return "InsertTableRowsBelow"; } }
		public RERInsertTableRowBelowCommand() { }
		public RERInsertTableRowBelowCommand(RibbonItemSize size) : base(size) { }
	}
}

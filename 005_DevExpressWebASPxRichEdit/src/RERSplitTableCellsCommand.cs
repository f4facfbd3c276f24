/*
 * Declares the split-cells button. Its client command is ShowSplitTableCellsForm, while the
 * caption, tooltip, key P and image follow the SplitTableCells naming.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERSplitTableCellsCommand : RERButtonCommandBase {
		/// <summary>
		/// Only the command name carries the Show and Form wording; the string ids and the image
		/// name do not.
		/// </summary>
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ShowSplitTableCellsForm; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_SplitTableCellsCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_SplitTableCellsCommandDescription); } }
		protected override string DefaultAccessKey { get { return "P"; } }
		protected override string ImageName { get { return "SplitTableCells"; } }
		public RERSplitTableCellsCommand() { }
		public RERSplitTableCellsCommand(RibbonItemSize size) : base(size) { }
	}
}

/*
 * Declares the ribbon button that sends MergeTableCells, with a localized caption and tooltip,
 * access key M and the MergeTableCells image.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	/// <summary>
	/// Derives from RERButtonCommandBase rather than the drop-down base, and adds nothing beyond
	/// the default overrides and two constructors.
	/// </summary>
	public class RERMergeTableCellsCommand : RERButtonCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.MergeTableCells; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_MergeTableCellsCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_MergeTableCellsCommandDescription); } }
		protected override string DefaultAccessKey { get { return "M"; } }
		protected override string ImageName { get { return "MergeTableCells"; } }
		public RERMergeTableCellsCommand() { }
		public RERMergeTableCellsCommand(RibbonItemSize size) : base(size) { }
	}
}

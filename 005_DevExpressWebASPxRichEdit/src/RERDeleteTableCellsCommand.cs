/*
 * Declares the delete-cells entry of the delete-table-elements list. Its client command is
 * ShowDeleteTableCellsForm, whereas the columns, rows and table siblings name Delete commands
 * directly.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERDeleteTableCellsCommand : RERDropDownCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ShowDeleteTableCellsForm; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_DeleteTableCellsCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_DeleteTableCellsCommandDescription); } }
		/// <summary>
		/// CE differs from CO, R and T, which the sibling entries in RERDeleteTableElementsCommand
		/// use.
		/// </summary>
		protected override string DefaultAccessKey { get { return "CE"; } }
		protected override string ImageName { get { return "DeleteTableCells"; } }
		public RERDeleteTableCellsCommand() { }
		public RERDeleteTableCellsCommand(RibbonItemSize size) : base(size) { }
	}
}

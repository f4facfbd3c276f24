/*
 * Declares the delete-rows entry, third in RERDeleteTableElementsCommand's list. It sends
 * DeleteTableRows, with a localized caption and tooltip.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERDeleteTableRowsCommand : RERDropDownCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.DeleteTableRows; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_DeleteTableRowsCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_DeleteTableRowsCommandDescription); } }
		/// <summary>
		/// R is also the key of RERInsertTableColumnToTheRightCommand and RERSelectTableRowCommand.
		/// Within this delete list, the keys CE, CO, R and T are all distinct.
		/// </summary>
		protected override string DefaultAccessKey { get { return "R"; } }
		protected override string ImageName { get { return "DeleteTableRows"; } }
		public RERDeleteTableRowsCommand() { }
		public RERDeleteTableRowsCommand(RibbonItemSize size) : base(size) { }
	}
}

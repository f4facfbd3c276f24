/*
 * Declares the select-row entry, third in RERSelectTableElementsCommand's list. It sends
 * SelectTableRow, with a localized caption and tooltip and the SelectTableRow image.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit
{
	public class RERSelectTableRowCommand : RERDropDownCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.SelectTableRow; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_SelectTableRowCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_SelectTableRowCommandDescription); } }
		/// <summary>
		/// R matches the key of the delete-rows entry in the parallel delete list.
		/// </summary>
		protected override string DefaultAccessKey { get { return "R"; } }
		protected override string ImageName { get { return "SelectTableRow"; } }
		
		public RERSelectTableRowCommand() { }
		public RERSelectTableRowCommand(RibbonItemSize size) : base(size) { }
	}
}

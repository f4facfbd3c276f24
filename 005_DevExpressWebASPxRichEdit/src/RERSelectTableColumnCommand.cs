/*
 * Declares the select-column entry, second in RERSelectTableElementsCommand's list. It is bound to
 * the SelectTableColumn client command and uses the SelectTableColumn image.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit
{
	public class RERSelectTableColumnCommand : RERDropDownCommandBase
	{
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.SelectTableColumn; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_SelectTableColumnCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_SelectTableColumnCommandDescription); } }
		/// <summary>
		/// CO matches the key of the delete-columns entry in the parallel delete list, and it stays
		/// distinct from CE within this list.
		/// </summary>
		protected override string DefaultAccessKey { get { return "CO"; } }
		protected override string ImageName { get { return "SelectTableColumn"; } }
		
		public RERSelectTableColumnCommand() { }
		public RERSelectTableColumnCommand(RibbonItemSize size) : base(size) { }
	}
}

/*
 * Declares the select-cell entry that RERSelectTableElementsCommand adds first to its list, mapped
 * to the SelectTableCell client command.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit
{
	public class RERSelectTableCellCommand : RERDropDownCommandBase
	{
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.SelectTableCell; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_SelectTableCellCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_SelectTableCellCommandDescription); } }
		/// <summary>
		/// RERDeleteTableCellsCommand also uses CE, in the delete list; within the select list, CE
		/// differs from CO, R and T.
		/// </summary>
		protected override string DefaultAccessKey { get { return "CE"; } }
		protected override string ImageName { get { return "SelectTableCell"; } }
		
		public RERSelectTableCellCommand() { }
		public RERSelectTableCellCommand(RibbonItemSize size) : base(size) { }
	}
}

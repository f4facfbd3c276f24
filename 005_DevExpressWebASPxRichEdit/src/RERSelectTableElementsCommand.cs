/*
 * Builds the select drop-down for tables. The item's own client command is None, and FillItems
 * adds the cell, column, row and whole-table select commands in that order, the same order as the
 * delete drop-down. No child uses its key K or its image Select.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERSelectTableElementsCommand : RERDropDownCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.None; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_SelectTableElementsCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_SelectTableElementsCommandDescription); } }
		protected override string DefaultAccessKey { get { return "K"; } }
		protected override string ImageName { get { return "Select"; } }
		protected override bool DefaultDropDownMode { get { return false; } }
		public RERSelectTableElementsCommand() { }
		public RERSelectTableElementsCommand(RibbonItemSize size) : base(size) { }
		/// <summary>
		/// The children use their parameterless constructors, so none of them receives a
		/// RibbonItemSize.
		/// </summary>
		protected override void FillItems() {
			Items.Add(new RERSelectTableCellCommand());
			Items.Add(new RERSelectTableColumnCommand());
			Items.Add(new RERSelectTableRowCommand());
			Items.Add(new RERSelectTableCommand());
		}
	}
}

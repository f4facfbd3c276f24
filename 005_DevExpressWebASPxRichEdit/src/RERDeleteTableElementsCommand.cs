/*
 * Builds the delete drop-down for tables. The item's own client command is None, and FillItems
 * fills its list with the cells, columns, rows and whole-table delete commands in that order. It
 * shares its image name with the whole-table child.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERDeleteTableElementsCommand : RERDropDownCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.None; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_DeleteTableElementsCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_DeleteTableElementsCommandDescription); } }
		protected override string DefaultAccessKey { get { return "D"; } }
		protected override string ImageName { get { return "DeleteTable"; } }
		/// <summary>
		/// Overridden to false, as in the other container commands; the child entries don't
		/// override it and keep the inherited value.
		/// </summary>
		protected override bool DefaultDropDownMode { get { return false; } }
		public RERDeleteTableElementsCommand() { }
		public RERDeleteTableElementsCommand(RibbonItemSize size) : base(size) { }
		protected override void FillItems() {
			Items.Add(new RERDeleteTableCellsCommand());
			Items.Add(new RERDeleteTableColumnsCommand());
			Items.Add(new RERDeleteTableRowsCommand());
			Items.Add(new RERDeleteTableCommand());
		}
	}
}

/*
 * Declares the delete-whole-table entry, which RERDeleteTableElementsCommand adds last. It is
 * bound to the DeleteTable client command.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERDeleteTableCommand : RERDropDownCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.DeleteTable; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_DeleteTableCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_DeleteTableCommandDescription); } }
		protected override string DefaultAccessKey { get { return "T"; } }
		/// <summary>
		/// The parent RERDeleteTableElementsCommand uses the same image name, so changing it here
		/// leaves the parent's image as it is.
		/// </summary>
		protected override string ImageName { get { return "DeleteTable"; } }
		public RERDeleteTableCommand() { }
		public RERDeleteTableCommand(RibbonItemSize size) : base(size) { }
	}
}

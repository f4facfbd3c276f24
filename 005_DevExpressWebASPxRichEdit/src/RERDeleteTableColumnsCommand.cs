/*
 * Declares the delete-columns entry that RERDeleteTableElementsCommand adds second to its list. It
 * maps to the DeleteTableColumns client command, with a localized caption and tooltip and the
 * DeleteTableColumns image.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERDeleteTableColumnsCommand : RERDropDownCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.DeleteTableColumns; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_DeleteTableColumnsCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_DeleteTableColumnsCommandDescription); } }
		/// <summary>
		/// The two-letter key keeps this entry apart from the delete-cells sibling's CE, which also
		/// begins with C.
		/// </summary>
		protected override string DefaultAccessKey { get { return "CO"; } }
		protected override string ImageName { get { return "DeleteTableColumns"; } }
		public RERDeleteTableColumnsCommand() { }
		public RERDeleteTableColumnsCommand(RibbonItemSize size) : base(size) { }
	}
}

/*
 * Declares the fit-to-contents entry, first in RERAutoFitCommand's list. It sends
 * SetAutoFitContents, with a localized caption and tooltip and key C.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERToggleAutoFitContentsCommand : RERDropDownCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetAutoFitContents; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_ToggleAutoFitContentsCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_ToggleAutoFitContentsCommandDescription); } }
		protected override string DefaultAccessKey { get { return "C"; } }
		/// <summary>
		/// Shares this image name with the parent RERAutoFitCommand.
		/// </summary>
		protected override string ImageName { get { return "TableAutoFitContents"; } }
		public RERToggleAutoFitContentsCommand() { }
		public RERToggleAutoFitContentsCommand(RibbonItemSize size) : base(size) { }
	}
}

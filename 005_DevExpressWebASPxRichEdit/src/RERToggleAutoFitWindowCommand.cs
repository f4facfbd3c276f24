/*
 * Declares the fit-to-window entry, second in RERAutoFitCommand's list. It is bound to
 * SetAutoFitWindow, with a localized caption and tooltip, key W and the TableAutoFitWindow image.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	/// <summary>
	/// The class name says Toggle, but the client command is SetAutoFitWindow and the base is the
	/// drop-down base, not a toggle base.
	/// </summary>
	public class RERToggleAutoFitWindowCommand : RERDropDownCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetAutoFitWindow; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_ToggleAutoFitWindowCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_ToggleAutoFitWindowCommandDescription); } }
		protected override string DefaultAccessKey { get { return "W"; } }
		protected override string ImageName { get { return "TableAutoFitWindow"; } }
		public RERToggleAutoFitWindowCommand() { }
		public RERToggleAutoFitWindowCommand(RibbonItemSize size) : base(size) { }
	}
}

/*
 * Declares a toggle button that sends ToggleShowTableGridLines, with a localized caption and
 * tooltip, key TG and the ViewTableGridlines image.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	/// <summary>
	/// RERDropDownToggleShowTableGridLinesCommand repeats every value here and differs only in its
	/// base class and its BeginGroup setting, so keep the two in step when changing either.
	/// </summary>
	public class RERToggleShowTableGridLinesCommand : RERToggleButtonCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ToggleShowTableGridLines; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_ToggleShowTableGridLinesCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_ToggleShowTableGridLinesCommandDescription); } }
		protected override string DefaultAccessKey { get { return "TG"; } }
		protected override string ImageName { get { return "ViewTableGridlines"; } }
		public RERToggleShowTableGridLinesCommand() { }
		public RERToggleShowTableGridLinesCommand(RibbonItemSize size) : base(size) { }
	}
}

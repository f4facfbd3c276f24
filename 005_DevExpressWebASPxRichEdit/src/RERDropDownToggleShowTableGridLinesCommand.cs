/*
 * Declares a drop-down toggle version of the show-gridlines command. It uses the same client
 * command, localized strings, key TG and image as RERToggleShowTableGridLinesCommand, but it
 * derives from RERDropDownToggleCommandBase and sets BeginGroup.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERDropDownToggleShowTableGridLinesCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ToggleShowTableGridLines; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_ToggleShowTableGridLinesCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_ToggleShowTableGridLinesCommandDescription); } }
		protected override string DefaultAccessKey { get { return "TG"; } }
		protected override string ImageName { get { return "ViewTableGridlines"; } }
		public RERDropDownToggleShowTableGridLinesCommand() {
			BeginGroup = true;
		}
		/// <summary>
		/// This constructor chains to base(size) and not to the parameterless constructor, so
		/// BeginGroup has to be set here again.
		/// </summary>
		public RERDropDownToggleShowTableGridLinesCommand(RibbonItemSize size) : base(size) {
			BeginGroup = true;
		}
	}
}

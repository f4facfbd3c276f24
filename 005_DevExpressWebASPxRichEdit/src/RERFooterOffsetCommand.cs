/*
 * Defines a spin editor item bound to the client command that changes the footer offset. Its
 * captions come from the ASPxRichEdit localizer, and its only constructor sets fixed numeric
 * limits.
 */
using DevExpress.Utils.Localization;
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Commands.Internal;
using DevExpress.Web.ASPxRichEdit.Commands.Internal.Win;
using DevExpress.Web.ASPxRichEdit.Commands.Internal.Xaml;
using DevExpress.Web.ASPxRichEdit.Controls;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.Web.ASPxRichEdit.Localization;
using DevExpress.XtraRichEdit.Commands.Internal;
using DevExpress.XtraRichEdit.Localization;
using DevExpress.XtraRichEdit.Services;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERFooterOffsetCommand : RERSpinEditCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ChangeFooterOffset; } }
		protected override string DefaultText { get { return ASPxRichEditLocalizer.GetString(ASPxRichEditStringId.MenuCmd_FooterOffset); } }
		protected override string DefaultToolTip { get { return ASPxRichEditLocalizer.GetString(ASPxRichEditStringId.MenuCmd_FooterOffsetDescription); } }
		protected override string DefaultAccessKey { get { return "FO"; } }
		public RERFooterOffsetCommand() {
			// Two decimal places, a 0.1 step and a 0 to 20 range, so 200 presses of the spin
			// button cover the whole range. The header offset item uses identical settings.
			PropertiesSpinEdit.DecimalPlaces = 2;
			PropertiesSpinEdit.Increment = 0.1M;
			PropertiesSpinEdit.MinValue = 0;
			PropertiesSpinEdit.MaxValue = 20;
		}
	}
}

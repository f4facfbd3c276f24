/*
 * Defines a spin editor item bound to the client command that changes the header offset. Its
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
	public class RERHeaderOffsetCommand : RERSpinEditCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ChangeHeaderOffset; } }
		protected override string DefaultText { get { return ASPxRichEditLocalizer.GetString(ASPxRichEditStringId.MenuCmd_HeaderOffset); } }
		protected override string DefaultToolTip { get { return ASPxRichEditLocalizer.GetString(ASPxRichEditStringId.MenuCmd_HeaderOffsetDescription); } }
		protected override string DefaultAccessKey { get { return "HO"; } }
		public RERHeaderOffsetCommand() {
			// These settings match the footer offset item: values are shown with two decimals and
			// stepped by 0.1. They run from 0 up to 20, so stepping from 0 reaches 1.00 after ten
			// presses.
			PropertiesSpinEdit.DecimalPlaces = 2;
			PropertiesSpinEdit.Increment = 0.1M;
			PropertiesSpinEdit.MinValue = 0;
			PropertiesSpinEdit.MaxValue = 20;
		}
	}
}

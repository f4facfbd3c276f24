/*
 * Declares a check box item that sends the client command toggling the banded-rows table option,
 * with a localized caption, tooltip and access key. Only the implicit parameterless constructor
 * exists, so it cannot be given a ribbon item size the way the border toggles can.
 */
using DevExpress.Utils.Localization;
using DevExpress.Web.ASPxRichEdit.Commands.Internal;
using DevExpress.Web.ASPxRichEdit.Commands.Internal.Win;
using DevExpress.Web.ASPxRichEdit.Commands.Internal.Xaml;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit.Commands.Internal;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERToggleBandedRowsCommand : RERCheckBoxCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ToggleBandedRows; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_TableOptionsBandedRows); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_TableOptionsBandedRowsDescription); } }
		protected override string DefaultAccessKey { get { return "R"; } }
	}
}

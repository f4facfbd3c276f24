/*
 * Declares a check box item bound to the client command that toggles the first-column table
 * option. It has a localized caption and tooltip and an access key, and it has no constructors of
 * its own, so it is created only through the implicit parameterless one.
 */
using DevExpress.Utils.Localization;
using DevExpress.Web.ASPxRichEdit.Commands.Internal;
using DevExpress.Web.ASPxRichEdit.Commands.Internal.Win;
using DevExpress.Web.ASPxRichEdit.Commands.Internal.Xaml;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit.Commands.Internal;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERToggleFirstColumnCommand : RERCheckBoxCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ToggleFirstColumn; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_TableOptionsFirstColumn); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_TableOptionsFirstColumnDescription); } }
		protected override string DefaultAccessKey { get { return "M"; } }
	}
}

/*
 * Declares a drop-down toggle item that sends the client command toggling the top border of the
 * selected table cells. It has a localized caption and tooltip, a two-letter access key and the
 * BorderTop image name.
 */
using DevExpress.Utils.Localization;
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Commands.Internal;
using DevExpress.Web.ASPxRichEdit.Commands.Internal.Win;
using DevExpress.Web.ASPxRichEdit.Commands.Internal.Xaml;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit.Commands.Internal;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERToggleTableCellsTopBorderCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ToggleTableCellsTopBorder; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_ToggleTableCellsTopBorder); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_ToggleTableCellsTopBorderDescription); } }
		protected override string DefaultAccessKey { get { return "TB"; } }
		protected override string ImageName { get { return "BorderTop"; } }
		public RERToggleTableCellsTopBorderCommand() { }
		/// <summary>
		/// This overload passes the ribbon item size to the base. The borders drop-down uses the
		/// parameterless form and adds this item second, just after the bottom-border toggle.
		/// </summary>
		public RERToggleTableCellsTopBorderCommand(RibbonItemSize size) : base(size) { }
	}
}

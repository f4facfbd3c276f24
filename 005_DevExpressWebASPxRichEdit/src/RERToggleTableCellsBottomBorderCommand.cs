/*
 * Declares a drop-down toggle item that sends the client command toggling the bottom border of the
 * selected table cells. It has a localized caption and tooltip, a two-letter access key and the
 * BorderBottom image name.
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
	public class RERToggleTableCellsBottomBorderCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ToggleTableCellsBottomBorder; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_ToggleTableCellsBottomBorder); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_ToggleTableCellsBottomBorderDescription); } }
		protected override string DefaultAccessKey { get { return "BB"; } }
		protected override string ImageName { get { return "BorderBottom"; } }
		public RERToggleTableCellsBottomBorderCommand() { }
		/// <summary>
		/// This overload passes the ribbon item size to the base. The borders drop-down uses the
		/// parameterless form and adds this item first, ahead of the top, left and right toggles.
		/// </summary>
		public RERToggleTableCellsBottomBorderCommand(RibbonItemSize size) : base(size) { }
	}
}

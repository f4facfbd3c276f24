/*
 * Declares a drop-down toggle item that sends the client command toggling the right border of the
 * selected table cells. It has a localized caption and tooltip, a two-letter access key and the
 * BorderRight image name.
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
	public class RERToggleTableCellsRightBorderCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ToggleTableCellsRightBorder; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_ToggleTableCellsRightBorder); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_ToggleTableCellsRightBorderDescription); } }
		protected override string DefaultAccessKey { get { return "RB"; } }
		protected override string ImageName { get { return "BorderRight"; } }
		public RERToggleTableCellsRightBorderCommand() { }
		/// <summary>
		/// This overload passes the ribbon item size to the base. The borders drop-down uses the
		/// parameterless form and adds this item fourth, the last single-side toggle before the
		/// group break.
		/// </summary>
		public RERToggleTableCellsRightBorderCommand(RibbonItemSize size) : base(size) { }
	}
}

/*
 * Declares a drop-down toggle item that sends the client command toggling the inside borders of
 * the selected table cells. It has a localized caption and tooltip, a two-letter access key and
 * the BordersInside image name.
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
	public class RERToggleTableCellsInsideBorderCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ToggleTableCellInsideBorders; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_ToggleTableCellInsideBorders); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_ToggleTableCellInsideBordersDescription); } }
		protected override string DefaultAccessKey { get { return "IB"; } }
		protected override string ImageName { get { return "BordersInside"; } }
		public RERToggleTableCellsInsideBorderCommand() { }
		/// <summary>
		/// This overload passes the ribbon item size to the base. The borders drop-down uses the
		/// parameterless form and places this item before the horizontal and vertical inside
		/// toggles.
		/// </summary>
		public RERToggleTableCellsInsideBorderCommand(RibbonItemSize size) : base(size) { }
	}
}

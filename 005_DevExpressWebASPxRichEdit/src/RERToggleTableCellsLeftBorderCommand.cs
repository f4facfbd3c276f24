/*
 * Declares a drop-down toggle item that sends the client command toggling the left border of the
 * selected table cells. It has a localized caption and tooltip, a two-letter access key and the
 * BorderLeft image name.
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
	public class RERToggleTableCellsLeftBorderCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ToggleTableCellsLeftBorder; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_ToggleTableCellsLeftBorder); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_ToggleTableCellsLeftBorderDescription); } }
		protected override string DefaultAccessKey { get { return "LB"; } }
		protected override string ImageName { get { return "BorderLeft"; } }
		public RERToggleTableCellsLeftBorderCommand() { }
		/// <summary>
		/// This overload passes the ribbon item size to the base. The borders drop-down uses the
		/// parameterless form and adds this item third, among the single-side toggles.
		/// </summary>
		public RERToggleTableCellsLeftBorderCommand(RibbonItemSize size) : base(size) { }
	}
}

/*
 * Declares a drop-down toggle item that sends the client command toggling all borders of the
 * selected table cells. It has a localized caption and tooltip, an access key and the BordersAll
 * image name.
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
	public class RERToggleTableCellsAllBordersCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ToggleTableCellAllBorders; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_ToggleTableCellAllBorders); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_ToggleTableCellAllBordersDescription); } }
		protected override string DefaultAccessKey { get { return "A"; } }
		protected override string ImageName { get { return "BordersAll"; } }
		public RERToggleTableCellsAllBordersCommand() { }
		/// <summary>
		/// This overload passes the ribbon item size to the base. The borders drop-down builds this
		/// item with the parameterless form, sixth in its list, right after the none item.
		/// </summary>
		public RERToggleTableCellsAllBordersCommand(RibbonItemSize size) : base(size) { }
	}
}

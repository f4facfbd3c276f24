/*
 * Declares a drop-down toggle item that sends the client command toggling the outside borders of
 * the selected table cells. It has a localized caption and tooltip, a two-letter access key and an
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
	public class RERToggleTableCellsOutsideBorderCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ToggleTableCellOutsideBorders; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_ToggleTableCellOutsideBorders); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_ToggleTableCellOutsideBordersDescription); } }
		protected override string DefaultAccessKey { get { return "OB"; } }
		/// <summary>
		/// The borders drop-down button uses this same image name, so the button and this entry
		/// look alike.
		/// </summary>
		protected override string ImageName { get { return "BordersOutside"; } }
		public RERToggleTableCellsOutsideBorderCommand() { }
		/// <summary>
		/// This overload passes the ribbon item size to the base. The borders drop-down builds this
		/// item with the parameterless form.
		/// </summary>
		public RERToggleTableCellsOutsideBorderCommand(RibbonItemSize size) : base(size) { }
	}
}

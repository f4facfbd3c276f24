/*
 * Defines the menu entry that sends the client command for clearing the borders of the selected
 * table cells. It supplies a localized caption and tooltip, an access key and an image name, and
 * it marks itself as the start of a new group whichever constructor is used.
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
	/// <summary>
	/// Removes cell borders. Like its sibling items it derives from the drop-down toggle base.
	/// </summary>
	public class RERBorderLineStyleNoneCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ToggleTableCellNoBorder; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_ToggleTableCellNoBorder); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_ToggleTableCellNoBorderDescription); } }
		protected override string DefaultAccessKey { get { return "N"; } }
		protected override string ImageName { get { return "BorderNone"; } }
		public RERBorderLineStyleNoneCommand() {
			// Both constructors set this, so the item begins a group whether or not a size is
			// passed. In the borders drop-down it is added fifth, right after the four single-side
			// toggles, so the group starts there.
			this.BeginGroup = true;
		}
		public RERBorderLineStyleNoneCommand(RibbonItemSize size) : base(size) {
			this.BeginGroup = true;
		}
	}
}

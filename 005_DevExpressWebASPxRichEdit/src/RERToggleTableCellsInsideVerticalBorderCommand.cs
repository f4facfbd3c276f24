/*
 * Declares a drop-down toggle that sends ToggleTableCellInsideVerticalBorders, with a localized
 * caption and tooltip, key VB and the BorderInsideVertical image. Unlike the horizontal-border
 * command, it leaves BeginGroup alone.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERToggleTableCellsInsideVerticalBorderCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command {
			get { return RichEditClientCommand.ToggleTableCellInsideVerticalBorders; }
		}
		protected override string DefaultText {
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_ToggleTableCellBordersInsideVerticallyCommand); }
		}
		protected override string DefaultToolTip {
			get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_ToggleTableCellBordersInsideVerticallyCommandDescription); }
		}
		protected override string DefaultAccessKey { get { return "VB"; } }
		protected override string ImageName {
			get { return "BorderInsideVertical"; }
		}
		/// <summary>
		/// Neither constructor sets BeginGroup, so this item keeps whatever value the base class
		/// gives it.
		/// </summary>
		public RERToggleTableCellsInsideVerticalBorderCommand() { }
		public RERToggleTableCellsInsideVerticalBorderCommand(RibbonItemSize size) : base(size) { }
	}
}

/*
 * Declares a drop-down toggle that sends ToggleTableCellInsideHorizontalBorders, with a localized
 * caption and tooltip, key HB and the BorderInsideHorizontal image. Both constructors set
 * BeginGroup.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERToggleTableCellsInsideHorizontalBorderCommand : RERDropDownToggleCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ToggleTableCellInsideHorizontalBorders; } }
		/// <summary>
		/// The string ids say BordersInsideHorizontally, while the client command says
		/// InsideHorizontalBorders. Each must match its enum member exactly as spelled.
		/// </summary>
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_ToggleTableCellBordersInsideHorizontallyCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_ToggleTableCellBordersInsideHorizontallyCommandDescription); } }
		protected override string DefaultAccessKey { get { return "HB"; } }
		protected override string ImageName { get { return "BorderInsideHorizontal"; } }
		public RERToggleTableCellsInsideHorizontalBorderCommand() {
			BeginGroup = true;
		}
		/// <summary>
		/// BeginGroup is set again here because this constructor chains to base(size) and not to
		/// the parameterless constructor.
		/// </summary>
		public RERToggleTableCellsInsideHorizontalBorderCommand(RibbonItemSize size) : base(size) {
			BeginGroup = true;
		}
	}
}

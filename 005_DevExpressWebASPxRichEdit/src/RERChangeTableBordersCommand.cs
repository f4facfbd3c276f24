/*
 * Defines the borders drop-down button. It sends no client command of its own and instead holds
 * eleven child items: the four single-side toggles, the none item, the all, outside and inside
 * toggles, the two inside-direction toggles and the grid-lines toggle. The button shows the same
 * image as the outside-border item. Every child is created with its parameterless constructor, so
 * none is given a ribbon size here.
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
	public class RERChangeTableBordersCommand : RERDropDownCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.None; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_ToggleTableBorders); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_ToggleTableBordersDescription); } }
		protected override string DefaultAccessKey { get { return "B"; } }
		protected override string ImageName { get { return "BordersOutside"; } }
		protected override bool DefaultDropDownMode { get { return false; } }
		public RERChangeTableBordersCommand() { }
		public RERChangeTableBordersCommand(RibbonItemSize size) : base(size) { }
		/// <summary>
		/// The order of the Add calls is the order of the entries. Of the border toggles shown,
		/// only the fifth, the none item, begins a new group, which splits the single-side toggles
		/// from the rest.
		/// </summary>
		protected override void FillItems() {
			this.Items.Add(new RERToggleTableCellsBottomBorderCommand());
			this.Items.Add(new RERToggleTableCellsTopBorderCommand());
			this.Items.Add(new RERToggleTableCellsLeftBorderCommand());
			this.Items.Add(new RERToggleTableCellsRightBorderCommand());
			this.Items.Add(new RERBorderLineStyleNoneCommand());
			this.Items.Add(new RERToggleTableCellsAllBordersCommand());
			this.Items.Add(new RERToggleTableCellsOutsideBorderCommand());
			this.Items.Add(new RERToggleTableCellsInsideBorderCommand());
			this.Items.Add(new RERToggleTableCellsInsideHorizontalBorderCommand());
			this.Items.Add(new RERToggleTableCellsInsideVerticalBorderCommand());
			this.Items.Add(new RERDropDownToggleShowTableGridLinesCommand());
		}
	}
}

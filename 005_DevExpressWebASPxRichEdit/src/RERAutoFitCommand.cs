/*
 * Builds the table auto-fit ribbon drop-down. The item has no client command of its own, and
 * FillItems fills its list with the fit-to-contents, fit-to-window and fixed-column-width
 * commands. Each getter fetches its caption and tooltip from XtraRichEditLocalizer on every read.
 * The image name matches the fit-to-contents child.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERAutoFitCommand : RERDropDownCommandBase {
		/// <summary>
		/// None because this item names no command itself; each of the three children added in
		/// FillItems names its own SetAutoFit or SetFixedColumnWidth command.
		/// </summary>
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.None; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_AutoFitCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_AutoFitCommandDescription); } }
		protected override string DefaultAccessKey { get { return "F"; } }
		protected override string ImageName { get { return "TableAutoFitContents"; } }
		protected override bool DefaultDropDownMode { get { return false; } }
		public RERAutoFitCommand() { }
		public RERAutoFitCommand(RibbonItemSize size) : base(size) { }
		/// <summary>
		/// Adds the children in the order contents, window, fixed width. Each is built with its
		/// parameterless constructor, so none of them gets a RibbonItemSize.
		/// </summary>
		protected override void FillItems() {
			Items.Add(new RERToggleAutoFitContentsCommand());
			Items.Add(new RERToggleAutoFitWindowCommand());
			Items.Add(new RERToggleFixedColumnWidthCommand());
		}
	}
}

/*
 * Declares the fixed-column-width entry, last in RERAutoFitCommand's list. It is bound to
 * SetFixedColumnWidth, with key N and the TableFixedColumnWidth image.
 */
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERToggleFixedColumnWidthCommand : RERDropDownCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.SetFixedColumnWidth; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_ToggleFixedColumnWidthCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_ToggleFixedColumnWidthCommandDescription); } }
		/// <summary>
		/// N keeps this entry apart from C and W on the other two auto-fit entries.
		/// </summary>
		protected override string DefaultAccessKey { get { return "N"; } }
		protected override string ImageName { get { return "TableFixedColumnWidth"; } }
		public RERToggleFixedColumnWidthCommand() { }
		public RERToggleFixedColumnWidthCommand(RibbonItemSize size) : base(size) { }
	}
}

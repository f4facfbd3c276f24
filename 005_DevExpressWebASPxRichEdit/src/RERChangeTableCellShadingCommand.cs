/*
 * Defines the ribbon color command that sends ChangeTableCellShading, with a localized caption and
 * tooltip, access key H and the Shading image. Its automatic-color entry takes its caption from
 * the extensions localizer and its value from Color.Transparent.
 */
using System.Drawing;
using DevExpress.Web;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERChangeTableCellShadingCommand : RERColorCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ChangeTableCellShading; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_ChangeTableCellShadingCommand); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.Ribbon_ChangeTableCellShadingCommandDescription); } }
		protected override string DefaultAccessKey { get { return "H"; } }
		protected override string ImageName { get { return "Shading"; } }
		protected override string DefaultAutomaticColorItemCaption { get { return RichEditExtensionsLocalizer.GetString(RichEditExtensionsStringId.ColorButtonEditAutomaticColorCaption); } }
		/// <summary>
		/// ColorTranslator.ToOle keeps only the red, green and blue bytes, so the alpha of
		/// Transparent is not carried in this decimal string.
		/// </summary>
		protected override string DefaultAutomaticColorItemValue { get { return ColorTranslator.ToOle(Color.Transparent).ToString(); } }
		public RERChangeTableCellShadingCommand() { }
		public RERChangeTableCellShadingCommand(RibbonItemSize size) : base(size) { }
	}
}

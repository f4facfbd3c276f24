/*
 * Describes a color picker item bound to the client command that changes the color used for table
 * borders. It gives the caption, tooltip, pen image and access key, plus the caption, color and
 * value of its automatic-color entry.
 */
using System.Drawing;
using DevExpress.Utils.Localization;
using DevExpress.Web.ASPxRichEdit.Commands.Internal;
using DevExpress.Web.ASPxRichEdit.Commands.Internal.Win;
using DevExpress.Web.ASPxRichEdit.Commands.Internal.Xaml;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit.Commands.Internal;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.Web.ASPxRichEdit {
	public class RERChangeCurrentBorderRepositoryItemColorCommand : RERColorCommandBase {
		protected override RichEditClientCommand Command { get { return RichEditClientCommand.ChangeTableBorderColorRepositoryItem; } }
		protected override string DefaultText { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_TableBorderColor); } }
		protected override string DefaultToolTip { get { return XtraRichEditLocalizer.GetString(XtraRichEditStringId.MenuCmd_TableBorderColorDescription); } }
		protected override string ImageName { get { return "PenColor"; } }
		protected override string DefaultAutomaticColorItemCaption { get { return RichEditExtensionsLocalizer.GetString(RichEditExtensionsStringId.DropDownCaption_GalleryAutomaticColorItem); } }
		/// <summary>
		/// Black is the color shown for the automatic entry. The entry's value on the next line is
		/// computed from Color.Empty instead, so changing one does not change the other.
		/// </summary>
		protected override Color DefaultAutomaticColor { get { return Color.Black; } }
		protected override string DefaultAutomaticColorItemValue { get { return ColorTranslator.ToOle(Color.Empty).ToString(); } }
		protected override string DefaultAccessKey { get { return "C"; } }
		public RERChangeCurrentBorderRepositoryItemColorCommand() : base() { }
		public RERChangeCurrentBorderRepositoryItemColorCommand(RibbonItemSize size) : base(size) { }
	}
}
